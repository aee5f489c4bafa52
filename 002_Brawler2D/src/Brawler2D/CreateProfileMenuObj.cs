/*
 * Runs the profile-creation screen. The player builds a name of up to twelve characters from a 7
 * by 6 grid of localized letter buttons, then confirms to save a new profile and slide over to
 * character select. LoadContent builds each visual piece in turn and registers it in a fade list,
 * and records its starting position so OnEnter can restore it after an exit slide has moved it.
 * One shared selection index drives the screen: X is the grid row, Y is the column, and row 7
 * stands for the confirm button. Controller navigation, mouse hover and typed keys all write that
 * index, and InputLetter, ConfirmProfile and Draw read it, while Update only counts down the
 * key-repeat timers that HandleInput sets and checks.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Tweener;
using Microsoft.Xna.Framework;
using InputSystem2;
using Tweener.Ease;
using Ease = Tweener.Ease;
using Microsoft.Xna.Framework.Input;
using FMOD;
using FMOD.Studio;

#endregion

namespace Brawler2D
{
    class CreateProfileMenuObj : MenuObj
    {
        /// <summary>
        /// Seconds a direction must stay held after its first press before auto-repeat starts; each
        /// fresh press writes it into m_startTickCounter.
        /// </summary>
        private const float INPUT_TICK_HOLD_START = 0.35f;
        /// <summary>
        /// Seconds between repeated moves once auto-repeat is running, so a held direction steps
        /// roughly thirteen times a second.
        /// </summary>
        private const float INPUT_TICK_HOLD = 0.075f;
        private const int NUM_ICONS = 42;
        /// <summary>
        /// Longest name InputLetter will build; letters picked after this still play the select
        /// sound but are not added.
        /// </summary>
        private const byte NAME_CHAR_LIMIT = 12;

        /// <summary>
        /// Counts down from INPUT_TICK_HOLD_START in Update; while it is above zero, a held
        /// direction does not repeat.
        /// </summary>
        private float m_startTickCounter;
        /// <summary>
        /// Counts down from INPUT_TICK_HOLD; a held direction moves again only once both counters
        /// are at or below zero.
        /// </summary>
        private float m_holdTickCounter;
        /// <summary>
        /// X is the row (0 to 6) and Y the column (0 to 5) in m_buttonTextArray; X equal to 7
        /// selects the confirm button instead of a letter.
        /// </summary>
        private Vector2 m_selectionIndex;

        private SpriteObj m_bg;
        private BrawlerTextObj m_insertNameLabel;
        private SpriteObj m_nameBox;
        private BrawlerTextObj m_nameText;
        private ClickableTextObj[,] m_buttonTextArray;
        private ClickableSpriteObj m_confirmButtonIcon;
        private SpriteObj m_confirmButtonIconSelected;
        private BrawlerTextObj m_confirmButtonText;
        /// <summary>
        /// The unselected and selected backdrop sprites are shared by all 42 cells; Draw moves them
        /// onto each cell in turn before drawing.
        /// </summary>
        private SpriteObj m_buttonIcon;
        private SpriteObj m_buttonSelectedIcon;
        /// <summary>
        /// Holds each object that slides out on exit; m_storedPosList keeps their starting
        /// positions at the same indices, so both lists must keep the same length and order.
        /// </summary>
        private List<GameObj> m_fadeObjsList;
        private List<Vector2> m_storedPosList;
        /// <summary>
        /// Names the menu to swap to; it is set before OnExitTransition or the cancel swap reads
        /// it, and Draw also reads it while transitioning.
        /// </summary>
        private MenuType m_menuToLoad;
        private EventInstance m_buttonSelectSFX;

        public CreateProfileMenuObj(MenuSubscreen parentMenu) : base(parentMenu)
        {
            menuType = MenuType.CreateProfile;
            // The 7 by 6 size must match the row and column loops used throughout and the wrap
            // limits in HandleInput.
            m_buttonTextArray = new ClickableTextObj[7, 6];
            m_fadeObjsList = new List<GameObj>();
            m_storedPosList = new List<Vector2>();
        }

        /// <summary>
        /// Yields null after each step so the caller can spread loading over several iterations;
        /// the icons and confirm controls at the end are added without yielding.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_bg = new SpriteObj("LoadoutUI_CreateProfileBackground_Sprite");
            m_bg.forceDraw = true;
            m_bg.Position = Position;
            m_fadeObjsList.Add(m_bg);
            yield return null;

            m_insertNameLabel = new BrawlerTextObj("Banger35");
            m_insertNameLabel.forceDraw = true;
            m_insertNameLabel.TextAlign = TextAlign.Center;
            m_insertNameLabel.WidthAnchorAlign = WidthAlign.Center;
            m_insertNameLabel.HeightAnchorAlign = HeightAlign.Top;
            m_insertNameLabel.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CREATEPROFILE_INSERTNAME_FONT_SIZE");
            m_insertNameLabel.Text = LocaleBuilder.getString("LOC_ID_CREATEPROFILE_INSERTNAME", m_insertNameLabel);
            m_insertNameLabel.Position = new Vector2(AbsBounds.Center.X, Y + 110);
            m_insertNameLabel.TextureColor = new Color(225, 95, 56);
            m_insertNameLabel.dropShadowOffset = new Vector2(1, 2);
            m_insertNameLabel.WordWrap = 190;
            m_fadeObjsList.Add(m_insertNameLabel);
            yield return null;

            m_nameBox = new SpriteObj("LoadoutUI_NameBar_Sprite");
            m_nameBox.forceDraw = true;
            m_nameBox.Position = new Vector2(AbsBounds.Center.X, Y + 140);
            m_fadeObjsList.Add(m_nameBox);
            yield return null;

            m_nameText = new BrawlerTextObj("Banger35");
            m_nameText.forceDraw = true;
            m_nameText.TextAlign = TextAlign.Center;
            m_nameText.WidthAnchorAlign = WidthAlign.Center;
            m_nameText.HeightAnchorAlign = HeightAlign.Center;
            m_nameText.FontSize = 10;
            m_nameText.Text = "";
            m_nameText.Position = m_nameBox.Position;
            m_fadeObjsList.Add(m_nameText);
            yield return null;

            // Cells are 32 pixels apart across and 40 down; for example, row 2, column 3 lands at
            // X + 134, Y + 270.
            Vector2 startPos = new Vector2(X + 38, Y + 190);
            int columnIncrement = 32;
            int rowIncrement = 40;
            // Localization keys run from 1 to 42 in row-major order, so row 1, column 0 gets key
            // 7.
            int id = 1;

            for (int row = 0; row < 7; row++)
            {
                for (int col = 0; col < 6; col++)
                {
                    ClickableTextObj text = new ClickableTextObj(parentMenu.game, "Banger35");
                    text.FontSize = 10;
                    text.Text = LocaleBuilder.getString("LOC_ID_CREATEPROFILE_" + id, text);
                    text.forceDraw = true;
                    text.TextAlign = TextAlign.Center;
                    text.WidthAnchorAlign = WidthAlign.Center;
                    text.HeightAnchorAlign = HeightAlign.Center;
                    text.Position = new Vector2(startPos.X + (columnIncrement * col), startPos.Y + (rowIncrement * row));
                    // Mouse hit area used by HandleInputClickCheck: a 30-pixel square offset by
                    // -15 on both axes, smaller than the 32 and 40 pixel cell spacing.
                    text.overrideBounds = new CDGRect(-15, -15, 30, 30);
                    m_buttonTextArray[row, col] = text;
                    m_fadeObjsList.Add(text);
                    id++;
                    yield return null;
                }
            }

            m_buttonIcon = new SpriteObj("LoadoutUI_LetterUnselected_Sprite");
            m_buttonIcon.forceDraw = true;
            m_fadeObjsList.Add(m_buttonIcon);

            m_buttonSelectedIcon = new SpriteObj("LoadoutUI_LetterSelected_Sprite");
            m_buttonSelectedIcon.forceDraw = true;
            m_fadeObjsList.Add(m_buttonSelectedIcon);


            m_confirmButtonIcon = new ClickableSpriteObj(parentMenu.game, "LoadoutUI_ConfirmUnselected_Sprite");
            m_confirmButtonIcon.forceDraw = true;
            m_confirmButtonIcon.Position = new Vector2(AbsBounds.Center.X, Y + 475);
            m_fadeObjsList.Add(m_confirmButtonIcon);


            m_confirmButtonIconSelected = new SpriteObj("LoadoutUI_ConfirmSelected_Sprite");
            m_confirmButtonIconSelected.forceDraw = true;
            m_confirmButtonIconSelected.Position = new Vector2(AbsBounds.Center.X, m_confirmButtonIcon.Y);
            m_fadeObjsList.Add(m_confirmButtonIconSelected);

            m_confirmButtonText = new BrawlerTextObj("Banger35");
            m_confirmButtonText.FontSize = 10;
            m_confirmButtonText.Text = LocaleBuilder.getString("LOC_ID_CREATEPROFILE_CONFIRM", m_confirmButtonText);
            m_confirmButtonText.forceDraw = true;
            m_confirmButtonText.TextAlign = TextAlign.Center;
            m_confirmButtonText.WidthAnchorAlign = WidthAlign.Center;
            m_confirmButtonText.HeightAnchorAlign = HeightAlign.Center;
            m_confirmButtonText.Position = m_confirmButtonIcon.Position - new Vector2(1, 1);
            m_fadeObjsList.Add(m_confirmButtonText);

            // Positions are captured only after every object exists, so index i here matches index
            // i in m_fadeObjsList for ResetPositions.
            foreach (GameObj fadeObj in m_fadeObjsList)
            {
                m_storedPosList.Add(fadeObj.Position);
            }
        }

        public override void OnEnter()
        {
            // Undoes the -540 Y shift left by an earlier exit slide before the screen shows again.
            ResetPositions();
            m_holdTickCounter = 0;
            m_startTickCounter = 0;
            m_nameText.Text = "";
            // Starts on the top-left letter with an empty name, whatever was typed last time.
            m_selectionIndex = Vector2.Zero;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_confirm_transition", null);
        }

        public override void OnEnterTransition()
        {
            
        }

        /// <summary>
        /// Needs LoadContent to have filled both lists in matching order.
        /// </summary>
        public void ResetPositions()
        {
            for (int i = 0; i < m_fadeObjsList.Count; i++)
            {
                m_fadeObjsList[i].Position = m_storedPosList[i];
            }
        }

        public override void OnExitTransition()
        {
            // While this is set, HandleInput ignores all input and Draw renders the target menu
            // underneath this one.
            m_transitioning = true;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_confirm_transition", null);
            
            
            // The target menu is entered before the tween starts, so it is ready to be drawn
            // behind the sliding objects.
            parentMenu.GetMenuObj(m_menuToLoad).OnEnter();
            parentMenu.GetMenuObj(m_menuToLoad).OnEnterTransition();

            foreach (GameObj fadeObj in m_fadeObjsList)
            {
                // Each object moves up 540 pixels over a quarter second and stays there until the
                // next OnEnter calls ResetPositions.
                Tween.By(fadeObj, 0.25f, Ease.Cubic.EaseIn, "Y", -540);
            }

            // Only the last tween gets the handler; all tweens share one duration and start
            // together, so it fires when the whole slide is done.
            Tween.AddEndHandlerToLastTween(this, "OnExitTransitionComplete");
        }

        /// <summary>
        /// Clears the transition flag and hands control to m_menuToLoad.
        /// </summary>
        public void OnExitTransitionComplete()
        {
            m_transitioning = false;
            parentMenu.SwapMenuObjs(m_menuToLoad, true);
        }

        public override void Update(float elapsedSeconds)
        {
            // The counters stop at or just below zero rather than exactly at zero, which is why
            // HandleInput tests for <= 0.
            if (m_startTickCounter > 0)
            {
                m_startTickCounter -= elapsedSeconds;
            }
            if (m_holdTickCounter > 0)
            {
                m_holdTickCounter -= elapsedSeconds;
            }
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Runs once per frame in this order: move the selection by controller or mouse, wrap it,
        /// and play a sound on change. Then it handles typed keys, acts on at most one of click,
        /// confirm, pause or delete, and finally checks cancel on its own.
        /// </summary>
        public override void HandleInput()
        {
            if (m_transitioning)
            {
                return;
            }
            // Saved so the code below can detect a change and keep the column when the selection
            // lands on the confirm row.
            Vector2 lastIndex = m_selectionIndex;

            PlayerObj player = parentMenu.selectedPlayer;
            bool keyboard = player.inputMap.useKeyboard;
            
            // With keyboard input, mouse hover sets the selection, and the directional block below
            // runs only for controllers.
            if (keyboard)
            {
                HandleMouseInput();
            }
            
            if (!keyboard)
            {

                // Up and down change the row (X), left and right the column (Y); a fresh press
                // moves one step and starts the long repeat delay.
                if (player.inputMap.JustPressed(
                    PlayerAction.Menu_Up, BrawlerMap.Locking.LOCK_IGNORE)
                    || player.inputMap.JustPressed(
                    PlayerAction.Menu_AltUp, BrawlerMap.Locking.LOCK_IGNORE)
                    && !keyboard)
                {
                    m_startTickCounter = INPUT_TICK_HOLD_START;
                    m_selectionIndex.X--;
                }
                else if (player.inputMap.JustPressed(
                    PlayerAction.Menu_Down, BrawlerMap.Locking.LOCK_IGNORE)
                    || player.inputMap.JustPressed(
                    PlayerAction.Menu_AltDown, BrawlerMap.Locking.LOCK_IGNORE)
                    && !keyboard)
                {
                    m_startTickCounter = INPUT_TICK_HOLD_START;
                    m_selectionIndex.X++;
                }
                else if (player.inputMap.JustPressed(
                    PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE)
                    || player.inputMap.JustPressed(
                    PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE)
                    && !keyboard)
                {
                    m_startTickCounter = INPUT_TICK_HOLD_START;
                    m_selectionIndex.Y--;
                }
                else if (player.inputMap.JustPressed(
                    PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE)
                    || player.inputMap.JustPressed(
                    PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE)
                    && !keyboard)
                {
                    m_startTickCounter = INPUT_TICK_HOLD_START;
                    m_selectionIndex.Y++;
                }

                // While the start delay runs, the hold counter is kept at its full value, so the
                // first repeat comes roughly 0.425 seconds after the initial press.
                if (m_startTickCounter > 0)
                {
                    m_holdTickCounter = INPUT_TICK_HOLD;
                }
                // Auto-repeat: once both delays have run out, a direction still held moves one
                // step and restarts only the short hold delay.
                if (m_startTickCounter <= 0 && m_holdTickCounter <= 0)
                {
                    if (player.inputMap.Pressed(
                    PlayerAction.Menu_Up, BrawlerMap.Locking.LOCK_IGNORE)
                    || player.inputMap.Pressed(
                    PlayerAction.Menu_AltUp, BrawlerMap.Locking.LOCK_IGNORE)
                    && !keyboard)
                    {
                        m_holdTickCounter = INPUT_TICK_HOLD;
                        m_selectionIndex.X--;
                    }
                    else if (player.inputMap.Pressed(
                    PlayerAction.Menu_Down, BrawlerMap.Locking.LOCK_IGNORE)
                    || player.inputMap.Pressed(
                    PlayerAction.Menu_AltDown, BrawlerMap.Locking.LOCK_IGNORE)
                    && !keyboard)
                    {
                        m_holdTickCounter = INPUT_TICK_HOLD;
                        m_selectionIndex.X++;
                    }
                    else if (player.inputMap.Pressed(
                    PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE)
                    || player.inputMap.Pressed(
                    PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE)
                    && !keyboard)
                    {
                        m_holdTickCounter = INPUT_TICK_HOLD;
                        m_selectionIndex.Y--;
                    }
                    else if (player.inputMap.Pressed(
                    PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE)
                    || player.inputMap.Pressed(
                    PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE)
                    && !keyboard)
                    {
                        m_holdTickCounter = INPUT_TICK_HOLD;
                        m_selectionIndex.Y++;
                    }
                }
            }
           
            

            // Rows wrap through the confirm button: going up from row 0 gives -1, which becomes 7
            // (confirm), and going down from confirm gives 8, which becomes row 0.
            if (m_selectionIndex.X < 0)
            {
                m_selectionIndex.X = 7;
            }
            else if (m_selectionIndex.X > 7)
            {
                m_selectionIndex.X = 0;
            }
           
            // Columns wrap between 0 and 5 in both directions.
            if (m_selectionIndex.Y < 0)
            {
                m_selectionIndex.Y = 5;
            }
            else if (m_selectionIndex.Y > 5)
            {
                m_selectionIndex.Y = 0;
            }

            // On the confirm row, left and right have no effect. The column is kept from the grid,
            // so moving up from (0, 3) to confirm and back down returns to (0, 3).
            if (m_selectionIndex.X == 7)
            {
                m_selectionIndex.Y = lastIndex.Y;
            }

            // Hover changes count too, so moving the mouse onto a new cell plays the change sound.
            if (m_selectionIndex != lastIndex)
            {
                m_buttonSelectSFX = GameController.soundManager.PlayEvent(
                "event:/SFX/Front End/Typewriter/sfx_fe_typewriter_change_select", null);
            }

            // Only the first key in this frame's just-pressed list is used, and either shift key
            // counts.
            if (player.inputMap.useKeyboard && player.game.InputManager.AnyKeyPressed())
            {
                KeyboardState state = player.game.InputManager.GetKeyboardState();
                bool shift = state.IsKeyDown(Keys.LeftShift);
                if (!shift)
                {
                    shift = player.game.InputManager.GetKeyboardState().IsKeyDown(Keys.RightShift);
                }
                Keys key = player.game.InputManager.KeysJustPressedArray()[0];
                if (key != Keys.None)
                {
                    Vector2 letter = ContainsLetter(key, shift);
                    // A typed character that matches a cell's text moves the selection there and
                    // appends the letter at once.
                    if (letter.X > -1)
                    {
                        m_selectionIndex = letter;
                        InputLetter();
                    }
                }
            }
            


            // Null when confirm is selected, which stops the mouse-click letter branch from
            // firing.
            ClickableTextObj selectedButton = null;
            if (m_selectionIndex.X < 7)
            {
                selectedButton = m_buttonTextArray[(int)m_selectionIndex.X, (int)m_selectionIndex.Y];
            }

            //input letter by mouse click
            if (player.useKeyboard && selectedButton != null 
                && selectedButton.highlighted
                && player.game.InputManager.MouseLeftJustPressed())
            {
                InputLetter();
            }
            //confirm from mouse click
            else if (player.useKeyboard && m_confirmButtonIcon.highlighted
                && player.game.InputManager.MouseLeftJustPressed())
            {
                ConfirmProfile(player);
            }
            //input letter by keyboard enter or controller button
            else if (player.inputMap.JustPressed(
                PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE))
            {
                // With a keyboard, Enter always confirms even when a letter is selected; only
                // controllers use this action to add letters.
                if (m_selectionIndex.X < 7 && !player.inputMap.useKeyboard)
                {
                    InputLetter();
                }
                else
                {
                    ConfirmProfile(player);
                }

            }
            //confirm via pause or start button
            else if (player.inputMap.JustPressed(
                PlayerAction.Pause, BrawlerMap.Locking.LOCK_IGNORE)
                && !player.useKeyboard)
            {
                ConfirmProfile(player);

            }
            //delete a letter
            else if (player.inputMap.JustPressed(
                PlayerAction.Menu_Delete, BrawlerMap.Locking.LOCK_IGNORE)
                || player.inputMap.JustPressed(PlayerAction.Menu_ProfileLetterDelete, BrawlerMap.Locking.LOCK_IGNORE))
            {
                RemoveLetter();
            }

            // Checked apart from the chain above, so cancel can act in the same frame as another
            // action. It swaps straight to profile select with no slide tween and without setting
            // m_transitioning.
            if (player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_menuToLoad = MenuType.SelectProfile;
                OnExit();
                parentMenu.GetMenuObj(m_menuToLoad).OnEnter();
                parentMenu.SwapMenuObjs(m_menuToLoad, true);
            }
        }

        /// <summary>
        /// Checks the confirm button first and stops there if it is hovered. Otherwise the first
        /// hovered cell in row-major order becomes the selection, and with nothing hovered the
        /// selection is left unchanged.
        /// </summary>
        private void HandleMouseInput()
        {
            m_confirmButtonIcon.HandleInputClickCheck();
            if (m_confirmButtonIcon.highlighted)
            {
                m_selectionIndex.X = 7;
                return;
            }
            for (int row = 0; row < 7; row++)
            {
                for (int col = 0; col < 6; col++)
                {
                    ClickableTextObj button = m_buttonTextArray[row, col];
                    button.HandleInputClickCheck();
                    if (button.highlighted)
                    {
                        m_selectionIndex = new Vector2(row, col);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// An empty name is rejected with a cooldown sound, and nothing is saved.
        /// </summary>
        private void ConfirmProfile(PlayerObj player)
        {
            if (m_nameText.Text != null && m_nameText.Text != "")
            {
                // Moves the highlight to confirm so Draw shows it selected during the slide.
                m_selectionIndex.X = 7;
                // The player's stats are reset before the new name and profile slot are set, and
                // the save is written only after both are in place.
                SaveManager.ResetStats(player);
                player.playerName = m_nameText.Text;
                player.profileIndex = parentMenu.selectedProfile;
                SaveManager.SaveGame(parentMenu.selectedProfile, true, false, "CORRUPTED FILE", null);
                // Refreshes the profile list so it includes the slot just saved.
                parentMenu.loadoutScreen.UpdateAllProfiles();
                m_menuToLoad = MenuType.CharacterSelect;
                // OnExit runs first; OnExitTransition then enters character select and starts the
                // slide.
                OnExit();
                OnExitTransition();
            }
            else
            {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", null);
            }
        }

        /// <summary>
        /// Returns the matching cell as (row, column), or (-1, -1) when no cell text equals the
        /// upper-cased key string; the first match in row-major order wins.
        /// </summary>
        private Vector2 ContainsLetter(Keys key, bool shiftHeld)
        {
            string keyInput = InputReader.GetInputString(key, shiftHeld).ToUpper();
            for (int row = 0; row < 7; row++)
            {
                for (int col = 0; col < 6; col++)
                {
                    if (m_buttonTextArray[row, col].Text == keyInput)
                    {
                        return new Vector2(row, col);
                    }
                }
            }
            return new Vector2(-1, -1);
        }

        /// <summary>
        /// Appends the text of the selected cell; callers must make sure X is below 7, because X is
        /// used directly as the row index.
        /// </summary>
        private void InputLetter()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Typewriter/sfx_fe_typewriter_select", null);
            // The select sound plays even when the name is already full.
            if (m_nameText.Text.Length < NAME_CHAR_LIMIT)
            {
                m_nameText.Text += m_buttonTextArray[(int)m_selectionIndex.X, (int)m_selectionIndex.Y].Text;
            }
        }

        /// <summary>
        /// Deletes only the last character and leaves an empty name unchanged.
        /// </summary>
        private void RemoveLetter()
        {
            string name = m_nameText.Text;
            if (name.Length > 0)
            {
                m_nameText.Text = name.Substring(0, name.Length - 1);
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // During the exit slide the next menu is drawn first, so it shows beneath the objects
            // moving away.
            if (m_transitioning)
            {
                parentMenu.GetMenuObj(m_menuToLoad).Draw(camera, elapsedSeconds);
            }
            base.Draw(camera, elapsedSeconds);

            m_bg.Draw(camera, elapsedSeconds);
            m_insertNameLabel.Draw(camera, elapsedSeconds);
            m_nameBox.Draw(camera, elapsedSeconds);
            m_nameText.Draw(camera, elapsedSeconds);
            for (int row = 0; row < 7; row++)
            {
                for (int col = 0; col < 6; col++)
                {
                    BrawlerTextObj button = m_buttonTextArray[row, col];
                    if (m_selectionIndex.X == row && m_selectionIndex.Y == col)
                    {
                        // Backdrops sit one pixel right and down from the letter and are drawn
                        // before it, so the letter stays on top.
                        m_buttonSelectedIcon.Position = button.Position + Vector2.One;
                        m_buttonSelectedIcon.Draw(camera, elapsedSeconds);
                    }
                    else
                    {
                        m_buttonIcon.Position = button.Position + Vector2.One;
                        m_buttonIcon.Draw(camera, elapsedSeconds);
                    }
                    button.Draw(camera, elapsedSeconds);
                }
            }
            // X equal to 7 means confirm is selected; the confirm label is drawn on top in either
            // case.
            if (m_selectionIndex.X == 7)
            {
                m_confirmButtonIconSelected.Draw(camera, elapsedSeconds);
            }
            else
            {
                m_confirmButtonIcon.Draw(camera, elapsedSeconds);
            }
            m_confirmButtonText.Draw(camera, elapsedSeconds);
        }

        public override void RefreshTextObjs()
        {
            // The label's font size comes from a locale resource, so it is fetched again before
            // the base refresh runs.
            m_insertNameLabel.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_CREATEPROFILE_INSERTNAME_FONT_SIZE");
            base.RefreshTextObjs();
        }
    }
}
