/*
 * Runs one player's character-select panel. The player steps through four classes with the arrows,
 * keys or mouse, confirms a class to become ready, or backs out to the profile, join or title
 * screens. LoadContent builds every visible element twice, as an original in m_objList and a clone
 * at the same index in m_cloneObjList. On a class change, CloneObjects freezes the outgoing class
 * onto the clones, SwapClass rewrites the originals, and SwapClassTransition slides both sets
 * sideways together. All panel content is drawn through a shared render target translated to the
 * panel origin, so anything sliding past the panel edges is cut off. The m_transitioning flag is
 * set by each animation and cleared by TransitionComplete from a tween end handler; while it is
 * set, HandleInput ignores all input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// A MenuObj that reads and writes its parent MenuSubscreen's selectedPlayer, ready flag and
    /// loadoutScreen, so its state is shared with the other menus of that subscreen.
    /// </summary>
    class CharacterSelectMenuObj : MenuObj
    {
        /// <summary>
        /// Background sprite, added first, so it sits at index 0 of both lists. DrawToRT compares
        /// the X of these two entries to tell whether the clones are mid-slide, and moves the
        /// grey-out rectangles to follow them.
        /// </summary>
        private SpriteObj m_bg;
        private SpriteObj m_bgClone;

        /// <summary>
        /// Portrait, added second, so it sits at index 1 of both lists. DrawToRT lines the ready
        /// overlays up with that entry's X, and the portrait's click check supplies the highlighted
        /// flag used for mouse confirmation.
        /// </summary>
        private ClickableSpriteObj m_portrait;
        private ClickableSpriteObj m_portraitClone;

        /// <summary>
        /// Ready background. ResetPositions hides it, the ready transitions show it, and DrawToRT
        /// briefly shows it to stamp a class that is already taken.
        /// </summary>
        private SpriteObj m_readyBG;
        private SpriteObj m_readyBGClone;

        /// <summary>
        /// Ready stamp sprite. It is scaled between 5 and 1 by the ready transitions.
        /// </summary>
        private SpriteObj m_readyStamp;
        private SpriteObj m_readyStampClone;

        /// <summary>
        /// Ready caption. It is rotated -15 and laid over the stamp at the stamp's position.
        /// </summary>
        private BrawlerTextObj m_readyText;
        private BrawlerTextObj m_readyTextClone;

        /// <summary>
        /// Quit-online dialog, offered only to the host while online. Its text is set each time it
        /// is opened.
        /// </summary>
        private OptionsSmallDialogObj m_quitOnlineDialog;
        /// <summary>
        /// While true, only the quit-online dialog receives input, and Draw shows it above the
        /// panel.
        /// </summary>
        private bool m_displayQuitOnlineDialog;

        /// <summary>
        /// Localized class name, forced to upper case by SwapClass and RefreshTextObjs.
        /// </summary>
        private BrawlerTextObj m_classText;
        private BrawlerTextObj m_classTextClone;

        private BrawlerTextObj m_lvlText;
        private BrawlerTextObj m_lvlTextClone;

        /// <summary>
        /// Level number. UpdateText changes its width, so UpdateText also re-places m_lvlText
        /// beside it.
        /// </summary>
        private BrawlerTextObj m_lvlNumberText;
        private BrawlerTextObj m_lvlNumberTextClone;

        private BrawlerTextObj m_userNameText;
        private BrawlerTextObj m_userNameTextClone;

        private ClickableSpriteObj m_leftArrow;
        private ClickableSpriteObj m_leftArrowClone;

        private ClickableSpriteObj m_rightArrow;
        private ClickableSpriteObj m_rightArrowClone;

        /// <summary>
        /// Class being shown. HandleInput and ForceSwapLeft step it with -- and ++ and then clamp
        /// it to the integer range 1..4.
        /// </summary>
        private ClassType m_classTypeSelector;
        public ClassType classTypeSelector { get { return m_classTypeSelector; } set { m_classTypeSelector = value; } }

        /// <summary>
        /// Panel-sized rectangle that DrawToRT fills with 60% black over a class that is already
        /// taken. Its X is reset each frame to follow the sliding background.
        /// </summary>
        private CDGRect m_unavailableRect;
        private CDGRect m_unavailableRectClone;

        /// <summary>
        /// Static, so every instance draws into one target. It is created once, sized to the bounds
        /// of the first instance that loads. Draw copies it to the screen straight after filling
        /// it.
        /// </summary>
        static RenderTarget2D m_originalRT;
        /// <summary>
        /// Translation by (-X, -Y). Objects placed in screen coordinates therefore land at
        /// panel-local coordinates inside the render target.
        /// </summary>
        Matrix m_transformMatrix;

        /// <summary>
        /// Originals and clones, kept index-aligned. CloneObjects and DrawToRT pair entries by
        /// index, so anything added to one list must be added to the other in the same order.
        /// </summary>
        List<GameObj> m_objList;
        List<GameObj> m_cloneObjList;

        /// <summary>
        /// Class the clones currently show. Only CloneObjects sets it, and DrawToRT reads it to
        /// decide whether the outgoing clone needs the taken overlay.
        /// </summary>
        private ClassType m_previousClassTypeSelector;

        /// <summary>
        /// True while the ready stamp animates in or out. It stops DrawToRT's per-frame taken
        /// overlay from fighting that animation.
        /// </summary>
        private bool m_readyTransitioning;
        public bool readyTransitioning { get { return m_readyTransitioning; } }

        private BrawlerTextObj m_difficultyText;
        private BrawlerTextObj m_difficultyTextClone;

        private ContainerObj m_starContainer;
        private ContainerObj m_starContainerClone;

        private SpriteObj m_difficultyGradient;
        private SpriteObj m_difficultyGradientClone;

        /// <summary>
        /// Destination of an exit. It stays CharacterSelect during normal use and becomes Join when
        /// the player leaves, which makes OnExitTransition and Draw hand over to the join menu.
        /// </summary>
        private MenuType m_menuToLoad;

        /// <summary>
        /// Leave confirmation, offered to non-host players on cancel. While m_displayLeaveDialog is
        /// true it takes all input and draws over a dimmed panel.
        /// </summary>
        private OptionsSmallDialogObj m_leaveDialog;
        bool m_displayLeaveDialog;

        /// <summary>
        /// Defaults the selector to Tank. The two lists are created here because LoadContent fills
        /// them and every later method indexes them.
        /// </summary>
        public CharacterSelectMenuObj(MenuSubscreen parentMenu)
            : base(parentMenu)
        {
            m_classTypeSelector = ClassType.Tank;

            this.menuType = MenuType.CharacterSelect;

            m_objList = new List<GameObj>();
            m_cloneObjList = new List<GameObj>();
        }

        /// <summary>
        /// Iterator loader that yields after each element, so the caller can spread loading over
        /// several steps. The add order fixes the list indices that CloneObjects and DrawToRT rely
        /// on.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            m_bg = new SpriteObj("CharSelect_BG_Sprite");
            m_bg.Position = new Vector2(this.X, this.Y);
            m_bg.forceDraw = true;
            m_objList.Add(m_bg);

            // Each clone is made right after its original, so the two lists stay index-aligned.
            m_bgClone = m_bg.CreateClone() as SpriteObj;
            m_cloneObjList.Add(m_bgClone);

            yield return 0;

            m_portrait = new ClickableSpriteObj(parentMenu.game, "CharSelect_Engineer_Portrait");
            // Places the portrait with its bottom edge at y 540. ResetPositions later moves it to
            // its working position.
            m_portrait.Position = new Vector2(m_bg.X, 540 - m_portrait.Bounds.Height);
            m_portrait.forceDraw = true;
            m_objList.Add(m_portrait);

            m_portraitClone = m_portrait.CreateClone() as ClickableSpriteObj;
            m_cloneObjList.Add(m_portraitClone);

            yield return 0;

            m_classText = new BrawlerTextObj("LoveYa15");
            m_classText.Text = LocaleBuilder.getString("LOC_ID_CLASSNAME_ENGINEER", m_classText);
            m_classText.FontSize = 12;
            m_classText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_classText.Position = new Vector2(this.X + Bounds.Center.X, 120);
            m_classText.TextureColor = new Color(74, 74, 74);
            m_classText.forceDraw = true;
            m_objList.Add(m_classText);

            m_classTextClone = m_classText.CreateClone() as BrawlerTextObj;
            m_cloneObjList.Add(m_classTextClone);

            yield return 0;

            m_lvlNumberText = new BrawlerTextObj("Banger35");
            // Placeholder number that gives m_lvlText something to be placed beside. UpdateText
            // replaces it with the real level.
            m_lvlNumberText.Text = "12999";
            m_lvlNumberText.WidthAnchorAlign = WidthAlign.Center;
            m_lvlNumberText.HeightAnchorAlign = HeightAlign.Center;
            m_lvlNumberText.TextAlign = JalmeVik.TextAlign.Center;
            m_lvlNumberText.TextureColor = m_classText.TextureColor;
            m_lvlNumberText.Position = new Vector2(this.X + Bounds.Center.X + 15, 130);
            m_lvlNumberText.forceDraw = true;
            m_objList.Add(m_lvlNumberText);

            m_lvlNumberTextClone = m_lvlNumberText.CreateClone() as BrawlerTextObj;
            m_cloneObjList.Add(m_lvlNumberTextClone);

            yield return 0;

            m_lvlText = new BrawlerTextObj("Banger35");
            m_lvlText.Text = "Lv.";
            m_lvlText.FontSize = 12;
            m_lvlText.WidthAnchorAlign = WidthAlign.Center;
            m_lvlText.HeightAnchorAlign = HeightAlign.Center;
            m_lvlText.TextAlign = JalmeVik.TextAlign.Right;
            m_lvlText.TextureColor = m_lvlNumberText.TextureColor;
            // Puts "Lv." 15 px left of the number's left edge. ResetPositions and UpdateText
            // repeat this after the number changes width.
            m_lvlText.Position = new Vector2(m_lvlNumberText.AbsBounds.Left - 15, 96);
            m_lvlText.forceDraw = true;
            m_objList.Add(m_lvlText);

            m_lvlTextClone = m_lvlText.CreateClone() as BrawlerTextObj;
            m_cloneObjList.Add(m_lvlTextClone);

            yield return 0;

            m_userNameText = new BrawlerTextObj("LoveYa15");
            m_userNameText.forceDraw = true;
            m_userNameText.FontSize = 12;
            m_userNameText.Text = "Username";
            m_userNameText.TextureColor = new Color(255, 112, 47);
            m_userNameText.WidthAnchorAlign = WidthAlign.Center;
            m_userNameText.HeightAnchorAlign = HeightAlign.Center;
            m_userNameText.TextAlign = JalmeVik.TextAlign.Center;
            m_userNameText.Position = new Vector2(AbsBounds.Center.X, 131);
            m_objList.Add(m_userNameText);

            m_userNameTextClone = m_userNameText.CreateClone() as BrawlerTextObj;
            m_cloneObjList.Add(m_userNameTextClone);

            yield return 0;

            m_leftArrow = new ClickableSpriteObj(parentMenu.game, "CharSelect_Arrow_Sprite");
            m_leftArrow.Position = new Vector2(this.X + 20, 80);
            m_leftArrow.forceDraw = true;
            m_leftArrow.Flip = SpriteEffects.FlipHorizontally;
            m_objList.Add(m_leftArrow);

            m_leftArrowClone = m_leftArrow.CreateClone() as ClickableSpriteObj;
            m_cloneObjList.Add(m_leftArrowClone);

            yield return 0;

            m_rightArrow = new ClickableSpriteObj(parentMenu.game, "CharSelect_Arrow_Sprite");
            // Right arrow, 20 px inside the right edge at the left arrow's height, drawn
            // unflipped.
            m_rightArrow.Position = new Vector2(AbsBounds.Right - 20, m_leftArrow.Y);
            m_rightArrow.forceDraw = true;
            m_objList.Add(m_rightArrow);

            m_rightArrowClone = m_rightArrow.CreateClone() as ClickableSpriteObj;
            m_cloneObjList.Add(m_rightArrowClone);

            yield return 0;

            m_difficultyGradient = new SpriteObj("Difficulty_Gradient");
            m_difficultyGradient.forceDraw = true;
            m_objList.Add(m_difficultyGradient);

            m_difficultyGradientClone = m_difficultyGradient.CreateClone() as SpriteObj;
            m_cloneObjList.Add(m_difficultyGradientClone);

            yield return 0;

            m_difficultyText = new BrawlerTextObj("Banger35");
            m_difficultyText.forceDraw = true;
            m_difficultyText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_DIFFICULTY", m_difficultyText);
            m_difficultyText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_difficultyText.dropShadowOffset = new Vector2(2.0f, 2.0f);
            m_difficultyText.FontSize = 12f;

            m_objList.Add(m_difficultyText);

            m_difficultyTextClone = m_difficultyText.CreateClone() as BrawlerTextObj;
            m_cloneObjList.Add(m_difficultyTextClone);

            yield return 0;

            m_starContainer = new ContainerObj("Difficulty_Star_Container");
            m_starContainer.forceDraw = true;
            m_objList.Add(m_starContainer);

            m_starContainerClone = m_starContainer.CreateClone() as ContainerObj;
            m_cloneObjList.Add(m_starContainerClone);

            yield return 0;

            m_readyBG = new SpriteObj("CharSelect_ReadyBG");
            m_readyBG.forceDraw = true;
            m_objList.Add(m_readyBG);

            m_readyBGClone = m_readyBG.CreateClone() as SpriteObj;
            m_cloneObjList.Add(m_readyBGClone);

            yield return 0;

            m_readyStamp = new SpriteObj("CharSelect_ReadyStamp");
            m_readyStamp.forceDraw = true;
            m_objList.Add(m_readyStamp);

            m_readyStampClone = m_readyStamp.CreateClone() as SpriteObj;
            m_cloneObjList.Add(m_readyStampClone);

            yield return 0;

            m_readyText = new BrawlerTextObj("LoveYa35");
            m_readyText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_READY_EXCITE", m_readyText);
            m_readyText.dropShadowOffset = new Vector2(2.0f, 2.0f);
            m_readyText.forceDraw = true;
            m_readyText.Rotation = -15;
            m_readyText.FontSize = 25;
            m_readyText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_objList.Add(m_readyText);

            m_readyTextClone = m_readyText.CreateClone() as BrawlerTextObj;
            m_cloneObjList.Add(m_readyTextClone);

            yield return 0;

            // Both rectangles cover the whole panel; only their X and Y move later.
            m_unavailableRect = new CDGRect(this.X, this.Y, Bounds.Width, Bounds.Height);
            m_unavailableRectClone = new CDGRect(this.X, this.Y, Bounds.Width, Bounds.Height);

            yield return 0;

            // Creates the target only if no instance has made it yet, so later instances reuse the
            // first one's size.
            if (m_originalRT == null)
            {
                m_originalRT = new RenderTarget2D(parentMenu.game.GraphicsDevice, (int)Bounds.Width, (int)Bounds.Height);
            }

            // Example: a panel at (480, 0) maps the background at (480, 0) to (0, 0) in the
            // target.
            m_transformMatrix = Matrix.CreateTranslation(new Vector3(-this.X, -this.Y, 0));

            yield return 0;

            m_leaveDialog = new OptionsSmallDialogObj(parentMenu.game);
            // Passes the dialog's own load steps through, so the caller steps them like this
            // loader's.
            foreach (object obj in m_leaveDialog.LoadContent())
            {
                yield return obj;
            }

            m_leaveDialog.SetDialogText("LOC_ID_MENU_CONFIRM_EXIT_GAME");
            // The Yes and No handlers of the leave dialog are LeaveGame and CancelLeaveGame.
            m_leaveDialog.SetConfirm("LOC_ID_GENERAL_YES", LeaveGame);
            m_leaveDialog.SetCancel("LOC_ID_GENERAL_NO", CancelLeaveGame);
            m_leaveDialog.Position = AbsBounds.Center;
            m_leaveDialog.forceDraw = true;

            yield return 0;

            m_quitOnlineDialog = new OptionsSmallDialogObj(parentMenu.game);
            foreach (object obj in m_quitOnlineDialog.LoadContent())
            {
                yield return obj;
            }

            // No text is set here; HandleInput sets it each time the dialog opens.
            m_quitOnlineDialog.SetConfirm("LOC_ID_GENERAL_YES", QuitOnline);
            m_quitOnlineDialog.SetCancel("LOC_ID_GENERAL_NO", CancelQuitOnline);
            m_quitOnlineDialog.Position = AbsBounds.Center;
            m_quitOnlineDialog.forceDraw = true;

            yield return 0;

            // Base font sizes, shrunk for German and Spanish (Spain). RefreshTextObjs repeats the
            // same rule on language changes.
            m_classText.FontSize = 12;
            m_quitOnlineDialog.dialogText.FontSize = 8f;

            LanguageType currentLanguage = LocaleBuilder.languageType;

            if (currentLanguage == LanguageType.German || currentLanguage == LanguageType.Spanish_Spain)
            {
                m_quitOnlineDialog.dialogText.FontSize = 7f;
                m_classText.FontSize = 10;
            }
        }

        /// <summary>
        /// Reapplies the language-dependent font sizes and upper-cases the class name. It then
        /// re-clones with the previously shown class, so the clones also carry the refreshed text.
        /// </summary>
        public override void RefreshTextObjs()
        {
            m_classText.FontSize = 12;
            m_quitOnlineDialog.dialogText.FontSize = 8f;

            LanguageType currentLanguage = LocaleBuilder.languageType;

            if (currentLanguage == LanguageType.German || currentLanguage == LanguageType.Spanish_Spain)
            {
                m_quitOnlineDialog.dialogText.FontSize = 7f;
                m_classText.FontSize = 10;
            }

            m_classText.Text = m_classText.Text.ToUpper();

            // m_previousClassTypeSelector is passed back in unchanged, so this only refreshes
            // clone content and keeps the recorded outgoing class.
            CloneObjects(m_previousClassTypeSelector);

            base.RefreshTextObjs();
        }
        /// <summary>
        /// Each entry starts on Tank. The order SwapClass, ResetPositions, CloneObjects leaves the
        /// clones identical to and aligned with the originals, so DrawToRT skips drawing them.
        /// </summary>
        public override void OnEnter()
        {
            this.RefreshTextObjs();

            m_displayLeaveDialog = false;

            m_menuToLoad = MenuType.CharacterSelect;

            m_classTypeSelector = ClassType.Tank;
            this.SwapClass(m_classTypeSelector);
            this.ResetPositions();
            CloneObjects(m_classTypeSelector);

            //check for secret multi-classer achievement
            if (parentMenu.selectedPlayer.isHost)
            {
                if (AchievementHelper.IsAchievementComplete(parentMenu.selectedPlayer, AchievementType.SECRET_MULTICLASS))
                {
                    AchievementHelper.TriggerAchievement(AchievementType.SECRET_MULTICLASS);
                }
            }
        }

        /// <summary>
        /// Each element is pushed off its rest spot and made transparent, then tweened back by the
        /// same amount. The background fades in over 0.25 s, the text follows after 0.1 s, and the
        /// arrows after 0.2 s.
        /// </summary>
        public override void OnEnterTransition()
        {
            this.UpdateText();
            this.ResetPositions();

            m_displayQuitOnlineDialog = false;

            m_transitioning = true;
            m_bg.Opacity = 0;
            Tweener.Tween.To(m_bg, 0.25f, Tweener.Tween.EaseNone, "Opacity", 1);

            // Starts the portrait 540 px lower and slides it up by 540 to its ResetPositions spot.
            m_portrait.Y += 540;
            Tweener.Tween.By(m_portrait, 0.35f, Tweener.Ease.Cubic.EaseOut, "Y", -540);

            m_classText.Y -= 50;
            m_classText.Opacity = 0;
            Tweener.Tween.By(m_classText, 0.35f, Tweener.Ease.Cubic.EaseOut, "delay", 0.1f, "Y", 50);
            Tweener.Tween.To(m_classText, 0.35f, Tweener.Tween.EaseNone, "delay", 0.1f, "Opacity", 1);

            m_lvlNumberText.Y -= 100;
            m_lvlNumberText.Opacity = 0;
            Tweener.Tween.By(m_lvlNumberText, 0.35f, Tweener.Ease.Cubic.EaseOut, "delay", 0.1f, "Y", 100);
            Tweener.Tween.To(m_lvlNumberText, 0.35f, Tweener.Tween.EaseNone, "delay", 0.1f, "Opacity", 1);

            m_lvlText.Y -= 100;
            m_lvlText.Opacity = 0;
            Tweener.Tween.By(m_lvlText, 0.35f, Tweener.Ease.Cubic.EaseOut, "delay", 0.1f, "Y", 100);
            Tweener.Tween.To(m_lvlText, 0.35f, Tweener.Tween.EaseNone, "delay", 0.1f, "Opacity", 1);

            m_difficultyText.Y += 100;
            m_difficultyText.Opacity = 0;
            Tweener.Tween.By(m_difficultyText, 0.35f, Tweener.Ease.Cubic.EaseOut, "delay", 0.1f, "Y", -100);
            Tweener.Tween.To(m_difficultyText, 0.35f, Tweener.Tween.EaseNone, "delay", 0.1f, "Opacity", 1);

            m_starContainer.Y += 100;
            m_starContainer.Opacity = 0;
            Tweener.Tween.By(m_starContainer, 0.35f, Tweener.Ease.Cubic.EaseOut, "delay", 0.1f, "Y", -100);
            Tweener.Tween.To(m_starContainer, 0.35f, Tweener.Tween.EaseNone, "delay", 0.1f, "Opacity", 1);

            m_leftArrow.X += 20;
            m_leftArrow.Opacity = 0;
            Tweener.Tween.By(m_leftArrow, 0.35f, Tweener.Ease.Cubic.EaseOut, "delay", 0.2f, "X", -20);
            Tweener.Tween.To(m_leftArrow, 0.35f, Tweener.Tween.EaseNone, "delay", 0.2f, "Opacity", 1);

            m_rightArrow.X -= 20;
            m_rightArrow.Opacity = 0;
            Tweener.Tween.By(m_rightArrow, 0.35f, Tweener.Ease.Cubic.EaseOut, "delay", 0.2f, "X", 20);
            Tweener.Tween.To(m_rightArrow, 0.35f, Tweener.Tween.EaseNone, "delay", 0.2f, "Opacity", 1);

            // Attaches to the last tween created, the right arrow's fade, which is delayed 0.2 s
            // and lasts 0.35 s. That makes it the last to finish at 0.55 s, so input unlocks only
            // when everything has arrived.
            Tweener.Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }

        /// <summary>
        /// End handler for every animation in the panel. It clears both flags, which re-enables
        /// HandleInput.
        /// </summary>
        public void TransitionComplete()
        {
            m_readyTransitioning = false;
            m_transitioning = false;
        }

        /// <summary>
        /// Yes handler of the leave dialog. It releases the player's gamepad from the lobby by
        /// player index and sets m_menuToLoad to Join.
        /// </summary>
        void LeaveGame()
        {
            m_transitioning = true;
            m_menuToLoad = MenuType.Join;

            BlitNet.Lobby.DropGamepad((ulong)parentMenu.selectedPlayer.playerIndex);

            // OnExit and OnExitTransition are queued through the tweener with zero delay instead
            // of being called directly; the dialog is closed straight away.
            Tweener.Tween.RunFunction(0, this, "OnExit");
            Tweener.Tween.RunFunction(0, this, "OnExitTransition");
            m_displayLeaveDialog = false;
            m_leaveDialog.OnExit();

            Net.im.Update(0.1f);
        }

        void CancelLeaveGame()
        {
            m_displayLeaveDialog = false;
            m_leaveDialog.OnExit();
        }

        /// <summary>
        /// Same Join exit as LeaveGame, but with direct calls and without the gamepad release or
        /// dialog handling.
        /// </summary>
        public override void CancelOnline()
        {
            m_menuToLoad = MenuType.Join;

            this.OnExit();
            this.OnExitTransition();
        }

        /// <summary>
        /// Also called on confirm, not only when leaving. It resets the states of the player's
        /// current class, and in single player also those of the other class. It then swaps the
        /// player to firstSwappableClassType with no spawn animation.
        /// </summary>
        public override void OnExit()
        {
            if (parentMenu.selectedPlayer.game.PlayerManager.isSinglePlayer)
            {
                (parentMenu.selectedPlayer).GetOtherClass().ResetStates(true);
            }

            parentMenu.selectedPlayer.currentPlayerClass.ResetStates(true);
            parentMenu.selectedPlayer.SwapClass(PlayerSpawnAnimType.None, parentMenu.selectedPlayer.firstSwappableClassType);
        }

        /// <summary>
        /// Mirror of OnEnterTransition, starting from wherever the elements are. When leaving for
        /// Join, it also unlocks the profile, deactivates the player, and enters the join menu,
        /// which Draw renders underneath during the slide.
        /// </summary>
        public override void OnExitTransition()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_select_type");
            m_transitioning = true;
            Tweener.Tween.To(m_bg, 0.25f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.By(m_portrait, 0.35f, Tweener.Ease.Cubic.EaseIn, "Y", 540);

            Tweener.Tween.By(m_classText, 0.35f, Tweener.Ease.Cubic.EaseIn, "Y", -50);
            Tweener.Tween.To(m_classText, 0.35f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.By(m_lvlNumberText, 0.35f, Tweener.Ease.Cubic.EaseIn, "Y", -100);
            Tweener.Tween.To(m_lvlNumberText, 0.35f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.By(m_lvlText, 0.35f, Tweener.Ease.Cubic.EaseIn, "Y", -100);
            Tweener.Tween.To(m_lvlText, 0.35f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.By(m_difficultyText, 0.35f, Tweener.Ease.Cubic.EaseIn, "Y", 100);
            Tweener.Tween.To(m_difficultyText, 0.35f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.By(m_starContainer, 0.35f, Tweener.Ease.Cubic.EaseIn, "Y", 100);
            Tweener.Tween.To(m_starContainer, 0.35f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.By(m_leftArrow, 0.35f, Tweener.Ease.Cubic.EaseIn, "X", 20);
            Tweener.Tween.To(m_leftArrow, 0.35f, Tweener.Tween.EaseNone, "Opacity", 0);

            if (m_menuToLoad == MenuType.Join)
            {
                // At this point the last tween is the left arrow's fade, so SwapToJoin fires when
                // that fade ends. The right arrow's tweens are created afterwards, so
                // TransitionComplete goes on them.
                Tweener.Tween.AddEndHandlerToLastTween(this, "SwapToJoin");
                parentMenu.loadoutScreen.SetProfileLocked(parentMenu.selectedPlayer.profileIndex, false);
                parentMenu.loadoutScreen.Game.PlayerManager.DeactivatePlayer(parentMenu.selectedPlayer);
                parentMenu.GetMenuObj(m_menuToLoad).OnEnter();
                parentMenu.GetMenuObj(m_menuToLoad).OnEnterTransition();
            }

            Tweener.Tween.By(m_rightArrow, 0.35f, Tweener.Ease.Cubic.EaseIn, "X", -20);
            Tweener.Tween.To(m_rightArrow, 0.35f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }

        /// <summary>
        /// Runs when the exit fade ends. It resets the parent subscreen with false and reactivates
        /// it.
        /// </summary>
        public void SwapToJoin()
        {
            parentMenu.Reset(false);
            parentMenu.Active = true;
        }

        /// <summary>
        /// Stops running tweens on the originals only; clone tweens keep running. It then snaps
        /// every original to its rest layout at full opacity, which is why the class-change path
        /// calls it before CloneObjects.
        /// </summary>
        public void ResetPositions()
        {
            Tweener.Tween.StopAllContaining(m_bg, false);
            Tweener.Tween.StopAllContaining(m_portrait, false);
            Tweener.Tween.StopAllContaining(m_classText, false);
            Tweener.Tween.StopAllContaining(m_lvlNumberText, false);
            Tweener.Tween.StopAllContaining(m_lvlText, false);
            Tweener.Tween.StopAllContaining(m_leftArrow, false);
            Tweener.Tween.StopAllContaining(m_rightArrow, false);
            Tweener.Tween.StopAllContaining(m_readyStamp, false);
            Tweener.Tween.StopAllContaining(m_readyText, false);
            Tweener.Tween.StopAllContaining(m_readyBG, false);
            Tweener.Tween.StopAllContaining(m_difficultyGradient, false);
            Tweener.Tween.StopAllContaining(m_difficultyText, false);
            Tweener.Tween.StopAllContaining(m_starContainer, false);

            CDGRect bounds = this.AbsBounds;

            m_bg.Opacity = 1;
            m_bg.Position = new Vector2(this.X, this.Y);

            m_portrait.Position = new Vector2(bounds.Center.X, 175);

            m_classText.Opacity = 1;
            m_classText.Position = new Vector2(bounds.Center.X, 160);

            m_lvlNumberText.Opacity = 1;
            m_lvlNumberText.Position = new Vector2(bounds.Center.X + 15, 130);

            m_lvlText.Opacity = 1;
            // The level label sits 15 px left of the number and 7 px above it.
            m_lvlText.Position = new Vector2(m_lvlNumberText.AbsBounds.Left - 15, m_lvlNumberText.Y - 7);

            m_userNameText.Position = new Vector2(this.AbsBounds.Center.X, 131);
            m_userNameTextClone.Position = m_userNameText.Position;

            m_leftArrow.Opacity = 1;
            // Arrows sit 90 px either side of the centre, at the class name's height.
            m_leftArrow.Position = new Vector2(bounds.Center.X - 90, m_classText.Y);

            m_rightArrow.Opacity = 1;
            m_rightArrow.Position = new Vector2(bounds.Center.X + 90, m_leftArrow.Y);

            // Half the gap between the arrows' inner edges. Example: a left-arrow right edge at
            // centre-70 and a right-arrow left edge at centre+70 give halfHole 70. The two
            // click-rectangle modifiers below pad the left arrow by that much toward the gap and
            // shift the right arrow's area back into it.
            float halfHole = (this.m_rightArrow.AbsBounds.Left - this.m_leftArrow.AbsBounds.Right) / 2f;
            this.m_leftArrow.clickBoundsMod = new CDGRect(0, 0, halfHole, 0);
            this.m_rightArrow.clickBoundsMod = new CDGRect(-halfHole, 0f, halfHole, 0);

            m_readyStamp.Opacity = 1;
            m_readyStamp.Scale = Vector2.One;
            m_readyStamp.Position = new Vector2(bounds.Center.X, 350);

            m_readyText.Opacity = 1;
            m_readyText.Scale = Vector2.One;
            m_readyText.Position = m_readyStamp.Position;

            m_readyBG.Position = new Vector2(this.AbsBounds.Center.X, 200);

            // The ready overlays start hidden. The ready transitions and DrawToRT show them when
            // needed.
            m_readyStamp.Visible = false;
            m_readyText.Visible = false;
            m_readyBG.Visible = false;
            m_readyBGClone.Visible = false;
            m_readyStampClone.Visible = false;
            m_readyTextClone.Visible = false;

            // Hides every clone, until CloneObjects makes them visible for the next slide.
            foreach (GameObj obj in m_cloneObjList)
            {
                obj.Visible = false;
            }

            // Returns the grey-out rectangle to the panel origin. DrawToRT moves it again each
            // frame.
            m_unavailableRect.X = this.X;
            m_unavailableRect.Y = this.Y;

            m_difficultyGradient.Opacity = 1;
            m_difficultyGradient.Position = new Vector2(bounds.Center.X, 535);

            m_difficultyText.Opacity = 1;
            m_difficultyText.Position = new Vector2(bounds.Center.X, 440);

            m_starContainer.Opacity = 1;
            m_starContainer.Position = new Vector2(m_difficultyText.X, m_difficultyText.Y + 35);
        }

        /// <summary>
        /// Toggles only the three original overlay pieces; the clones and tweens are left alone.
        /// </summary>
        public void SetReadyVisibleHack(bool value)
        {
            m_readyBG.Visible = value;
            m_readyStamp.Visible = value;
            m_readyText.Visible = value;
        }

        /// <summary>
        /// Runs one input frame. Animations block everything, an open dialog takes all input, class
        /// stepping happens only while not ready, and confirm and cancel are checked last.
        /// </summary>
        public override void HandleInput()
        {
            // Input is ignored until TransitionComplete clears the flag, so presses cannot stack
            // animations.
            if (m_transitioning)
            {
                return;
            }

            PlayerObj player = parentMenu.selectedPlayer;

            if (m_displayLeaveDialog)
            {
                m_leaveDialog.HandleInput(player.inputMap);
                return;
            }

            if (m_displayQuitOnlineDialog)
            {
                m_quitOnlineDialog.HandleInput(player.inputMap);
                return;
            }

            // While ready, the class is locked; only confirm and cancel below apply.
            if (!parentMenu.ready)
            {
                ClassType previousClass = m_classTypeSelector;
                bool swapLeft = false;

                PlayerObj p = parentMenu.selectedPlayer;

                // Keyboard users also get mouse clicks on the arrows. HandleMouseInput steps the
                // selector and sets swapLeft by ref, before the keys are read.
                if (p.useKeyboard)
                {
                    this.HandleMouseInput(ref swapLeft);
                }

                // Left is tested before right, so pressing both in one frame steps left only. The
                // arrow pops to 1.5 scale and eases back to 1 over 0.1 s.
                if (player.inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) ||
                    player.inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
                {
                    m_classTypeSelector--;
                    Tweener.Tween.StopAllContaining(m_leftArrow, false);
                    m_leftArrow.Scale = new Vector2(1.5f, 1.5f);
                    Tweener.Tween.To(m_leftArrow, 0.1f, Tweener.Tween.EaseNone, "ScaleX", 1f, "ScaleY", 1f);
                    swapLeft = true;
                }
                else if (player.inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) ||
                    player.inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
                {
                    m_classTypeSelector++;
                    Tweener.Tween.StopAllContaining(m_rightArrow, false);
                    m_rightArrow.Scale = new Vector2(1.5f, 1.5f);
                    Tweener.Tween.To(m_rightArrow, 0.1f, Tweener.Tween.EaseNone, "ScaleX", 1f, "ScaleY", 1f);
                    swapLeft = false;
                }

                // Keeps the selector within 1..4: stepping down to 0 becomes Tank, and stepping up
                // to 5 becomes Engineer.
                if ((int)m_classTypeSelector < 1)
                    m_classTypeSelector = ClassType.Tank;
                if ((int)m_classTypeSelector > 4)
                    m_classTypeSelector = ClassType.Engineer;

                // Order matters. ResetPositions stops tweens and snaps the originals home,
                // CloneObjects copies the outgoing class onto the clones at those spots, SwapClass
                // rewrites the originals, and SwapClassTransition slides both. Cloning after
                // SwapClass would put the new class on both sets.
                if (previousClass != m_classTypeSelector)
                {
                    ResetPositions();
                    CloneObjects(previousClass);
                    SwapClass(m_classTypeSelector);
                    SwapClassTransition(swapLeft);
                }
            }

            // Confirms with the confirm action or, for keyboard users, a left click while the
            // portrait is highlighted.
            if (player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) ||
                    ((player.useKeyboard && m_portrait.highlighted) && player.game.InputManager.MouseLeftJustPressed()))
            {
                // Already ready: when offline with exactly one active player and no single-player
                // game running, confirming again starts single player. Otherwise a ready confirm
                // does nothing.
                if (parentMenu.ready)
                {
                    //if the host is the only player in the game, check to see if they want to play singleplayer
                    if (!BlitNet.Online && parentMenu.game.PlayerManager.numActivePlayers == 1 && !parentMenu.loadoutScreen.singlePlayerGame)
                    {
                        parentMenu.loadoutScreen.StartSinglePlayerGame();
                        return;
                    }
                }
                else
                {
                    //check to see if the class is already selected
                    if (!parentMenu.loadoutScreen.ClassAlreadySelected(m_classTypeSelector))
                    {
                        // Stores the choice in the first or second swappable slot, depending on
                        // which character the loadout screen is asking for.
                        if (!parentMenu.loadoutScreen.choosingSecondCharacter)
                        {
                            parentMenu.selectedPlayer.firstSwappableClassType = m_classTypeSelector;
                        }
                        else
                        {
                            parentMenu.selectedPlayer.secondSwappableClassType = m_classTypeSelector;
                        }

                        // Sets ready, then runs OnExit, which swaps the player to
                        // firstSwappableClassType, then plays the stamp animation.
                        parentMenu.ready = true;
                        this.OnExit();
                        this.ReadyInTransition();
                    }
                }
            }
            else if (player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE))
            {
                // Before ready, and outside the title screen and second-character choice, cancel
                // opens a dialog. Non-hosts get the leave dialog; an online host gets the
                // quit-online dialog; an offline host gets nothing.
                if (!parentMenu.loadoutScreen.onTitleScreen && !parentMenu.ready && !parentMenu.loadoutScreen.choosingSecondCharacter)
                {
                    if (!player.isHost)
                    {
                        m_leaveDialog.Reset();
                        m_leaveDialog.OnEnter();
                        m_displayLeaveDialog = true;
                    }
                    else if (BlitNet.Online && !m_displayQuitOnlineDialog)
                    {
                        // Text is set on each open, because the dialog is created without it.
                        m_quitOnlineDialog.Reset();
                        m_quitOnlineDialog.SetDialogText("LOC_ID_NETWORK_QUIT_ONLINE_CHAR_SELECT");
                        m_displayQuitOnlineDialog = true;
                        m_quitOnlineDialog.OnEnter();
                    }
                }
                else
                {
                    // Single player: while choosing the second character, cancel reverts to the
                    // first class and un-readies. On the title screen, it cancels the
                    // single-player game instead.
                    if (parentMenu.loadoutScreen.singlePlayerGame)
                    {
                        if (parentMenu.loadoutScreen.choosingSecondCharacter && !parentMenu.loadoutScreen.onTitleScreen)
                        {
                            parentMenu.loadoutScreen.CancelSecondPlayerSelection();
                            this.SwapClass(parentMenu.firstClassType);
                            parentMenu.ready = false;
                            ReadyOutTransition();
                        }
                        else if (parentMenu.loadoutScreen.onTitleScreen)
                        {
                            parentMenu.loadoutScreen.CancelSinglePlayerGame();
                        }
                    }
                    else
                    {
                        // Multiplayer: a ready player is un-readied with the stamp animating out.
                        // Otherwise the player goes back to profile select with profileIndex reset
                        // to 0.
                        if (parentMenu.ready)
                        {
                            parentMenu.ready = false;

                            ReadyOutTransition();
                        }
                        else
                        {
                            parentMenu.selectedPlayer.profileIndex = 0;
                            parentMenu.SwapMenuObjs(MenuType.SelectProfile, true);
                            parentMenu.GetMenuObj(MenuType.SelectProfile).OnEnter();
                            parentMenu.GetMenuObj(MenuType.SelectProfile).OnEnterTransition();
                            this.OnExit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads mouse clicks for local players. The portrait's click check runs here so its
        /// highlighted flag is current for the confirm test in HandleInput. The left arrow wins if
        /// both arrows report a click.
        /// </summary>
        public void HandleMouseInput(ref bool swapLeft)
        {
            PlayerObj player = parentMenu.selectedPlayer;

            if (player.IsLocal())
            {
                m_leftArrow.HandleInputClickCheck();
                m_rightArrow.HandleInputClickCheck();
                m_portrait.HandleInputClickCheck();

                if (m_leftArrow.clicked)
                {
                    m_classTypeSelector--;
                    Tweener.Tween.StopAllContaining(m_leftArrow, false);
                    m_leftArrow.Scale = new Vector2(1.5f, 1.5f);
                    Tweener.Tween.To(m_leftArrow, 0.1f, Tweener.Tween.EaseNone, "ScaleX", 1f, "ScaleY", 1f);
                    swapLeft = true;
                }
                else if (m_rightArrow.clicked)
                {
                    m_classTypeSelector++;
                    Tweener.Tween.StopAllContaining(m_rightArrow, false);
                    m_rightArrow.Scale = new Vector2(1.5f, 1.5f);
                    Tweener.Tween.To(m_rightArrow, 0.1f, Tweener.Tween.EaseNone, "ScaleX", 1f, "ScaleY", 1f);
                    swapLeft = false;
                }
            }
        }

        /// <summary>
        /// Same left step and slide as HandleInput, without reading input or checking ready; the
        /// clamp wraps below 1 to Tank.
        /// </summary>
        public void ForceSwapLeft()
        {
            ClassType previousClass = m_classTypeSelector;
            m_classTypeSelector--;

            if ((int)m_classTypeSelector < 1)
                m_classTypeSelector = ClassType.Tank;
            if ((int)m_classTypeSelector > 4)
                m_classTypeSelector = ClassType.Engineer;

            ResetPositions();
            CloneObjects(previousClass);
            SwapClass(m_classTypeSelector);
            SwapClassTransition(true);
        }

        /// <summary>
        /// Shows the original ready pieces and hides their clones. The background slides up 500 px
        /// while the stamp and caption shrink from 5x to 1x over 0.2 s.
        /// </summary>
        public void ReadyInTransition()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_ready");
            m_readyTransitioning = true;
            m_transitioning = true;
            m_readyBG.Visible = true;
            m_readyText.Visible = true;
            m_readyStamp.Visible = true;
            m_readyBGClone.Visible = false;
            m_readyTextClone.Visible = false;
            m_readyStampClone.Visible = false;

            m_readyBG.Y += 500;
            Tweener.Tween.By(m_readyBG, 0.2f, Tweener.Ease.Cubic.EaseOut, "Y", -500);

            m_readyStamp.Scale = new Vector2(5, 5);
            Tweener.Tween.To(m_readyStamp, 0.2f, Tweener.Ease.Cubic.EaseOut, "ScaleX", 1, "ScaleY", 1);

            m_readyText.Scale = new Vector2(5, 5);
            Tweener.Tween.To(m_readyText, 0.2f, Tweener.Ease.Cubic.EaseOut, "ScaleX", 1, "ScaleY", 1);

            // Hooks the caption's scale tween, the last one created. All three tweens last 0.2 s,
            // so they finish together.
            Tweener.Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }

        /// <summary>
        /// Reverse of ReadyInTransition. The pieces are forced visible first so the animation is
        /// seen, the background drops 500 px, and the stamp and caption fade while growing to 5x.
        /// </summary>
        public void ReadyOutTransition()
        {
            m_readyBG.Visible = true;
            m_readyText.Visible = true;
            m_readyStamp.Visible = true;

            m_transitioning = true;
            m_readyTransitioning = true;
            Tweener.Tween.By(m_readyBG, 0.2f, Tweener.Ease.Cubic.EaseIn, "Y", 500);

            Tweener.Tween.To(m_readyStamp, 0.2f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.To(m_readyStamp, 0.2f, Tweener.Ease.Cubic.EaseIn, "ScaleX", 5, "ScaleY", 5);

            Tweener.Tween.To(m_readyText, 0.2f, Tweener.Tween.EaseNone, "Opacity", 0);

            Tweener.Tween.To(m_readyText, 0.2f, Tweener.Ease.Cubic.EaseIn, "ScaleX", 5, "ScaleY", 5);

            Tweener.Tween.AddEndHandlerToLastTween(this, "ReadyOutTransitionComplete");
        }

        /// <summary>
        /// Undoes the outgoing animation's changes: the 500 px drop and the zero opacity. It then
        /// hides the pieces so the next ReadyInTransition or DrawToRT starts from rest, and unlocks
        /// input.
        /// </summary>
        public void ReadyOutTransitionComplete()
        {
            m_readyBG.Y -= 500;
            m_readyBG.Visible = false;
            m_readyStamp.Opacity = 1;
            m_readyStamp.Visible = false;
            m_readyText.Opacity = 1;
            m_readyText.Visible = false;

            TransitionComplete();
        }

        /// <summary>
        /// Copies the current look of the originals onto the clones: background and portrait
        /// sprites, plus the class and level text with their colours and the class font size. The
        /// star clones are updated separately inside SwapClass.
        /// </summary>
        public void CloneObjects(ClassType previousClass)
        {
            m_bgClone.ChangeSprite(m_bg.spriteName);
            m_portraitClone.ChangeSprite(m_portrait.spriteName);
            m_classTextClone.Text = m_classText.Text;
            m_classTextClone.TextureColor = m_classText.TextureColor;
            m_classTextClone.FontSize = m_classText.FontSize;
            m_lvlNumberTextClone.Text = m_lvlNumberText.Text;
            m_lvlNumberTextClone.TextureColor = m_lvlNumberText.TextureColor;
            m_lvlTextClone.Text = m_lvlText.Text;
            m_lvlTextClone.TextureColor = m_lvlText.TextureColor;


            // Pairs entries by index, so the clone list must not be longer than the original list.
            // It also makes every clone visible.
            for (int i = 0; i < m_cloneObjList.Count; i++)
            {
                m_cloneObjList[i].Position = m_objList[i].Position;
                m_cloneObjList[i].Visible = true;
            }

            // The loop above made the ready clones visible, so they are hidden again; DrawToRT
            // shows them only for its own draw calls.
            m_readyStampClone.Visible = false;
            m_readyBGClone.Visible = false;
            m_readyTextClone.Visible = false;

            m_unavailableRectClone.X = m_unavailableRect.X;
            m_unavailableRectClone.Y = m_unavailableRect.Y;

            // Records which class the clones now show, for DrawToRT's taken check on the outgoing
            // side.
            m_previousClassTypeSelector = previousClass;
        }

        /// <summary>
        /// Sets the selector and loads the class's name, portrait and difficulty stars. A class
        /// outside the four cases keeps the Engineer portrait, leaves the name unchanged and fills
        /// no stars.
        /// </summary>
        public void SwapClass(ClassType classType)
        {
            m_classTypeSelector = classType;

            GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_change_select");

            string spriteName = "Engineer";
            int numStars = 0;

            switch (classType)
            {
                case ClassType.Engineer:
                    spriteName = "Engineer";
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_CLASSNAME_ENGINEER", m_classText);
                    numStars = 4;
                    break;
                case ClassType.Tank:
                    spriteName = "Tank";
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_CLASSNAME_TANK", m_classText);
                    numStars = 3;
                    break;
                case ClassType.Sniper:
                    spriteName = "Sniper";
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_CLASSNAME_SNIPER", m_classText);
                    numStars = 5;
                    break;
                case ClassType.Fighter:
                    spriteName = "Fighter";
                    m_classText.Text = LocaleBuilder.getString("LOC_ID_CLASSNAME_FIGHTER", m_classText);
                    numStars = 4;
                    break;
            }


            // Before changing each star, the matching clone star copies the old sprite, so the
            // sliding clone shows the previous class's rating. This needs both containers to have
            // the same number of children.
            for (int i = 0; i < m_starContainer.NumChildren; i++)
            {
                SpriteObj star = m_starContainer.GetChildAt(i) as SpriteObj;
                SpriteObj starClone = m_starContainerClone.GetChildAt(i) as SpriteObj;

                starClone.ChangeSprite(star.spriteName);

                // Fills the first numStars stars. Example: Tank has 3, so indices 0, 1 and 2 are
                // filled and the rest empty.
                if (i <= numStars - 1)
                {
                    star.ChangeSprite("Difficulty_Star_Filled");
                }
                else
                {
                    star.ChangeSprite("Difficulty_Star_Empty");
                }
            }

            m_classText.Text = m_classText.Text.ToUpper();

            m_portrait.ChangeSprite("CharSelect_" + spriteName + "_Portrait");
            this.UpdateText();
        }

        public void UpdateText()
        {
            // Looks up the player's level for the shown class. Because the number's width changes,
            // "Lv." is placed again 15 px left of its new left edge.
            int level = parentMenu.selectedPlayer.GetClassLevel(m_classTypeSelector);

            m_lvlNumberText.Text = level.ToString();
            m_lvlText.X = m_lvlNumberText.AbsBounds.Left - 15;

            m_userNameText.Text = parentMenu.selectedPlayer.playerName;
            // Copies the user name to the clone at once; CloneObjects does not copy it.
            m_userNameTextClone.Text = m_userNameText.Text;
        }

        /// <summary>
        /// Moves each original a full panel width to the opposite side and tweens it back, while
        /// the clones, parked at the old spots, tween the same way by the same width. Example:
        /// width 400, moving right: an original at 100 jumps to -300 and slides to 100 while its
        /// clone slides from 100 to 500, outside the render target.
        /// </summary>
        public void SwapClassTransition(bool swapLeft)
        {
            m_transitioning = true;

            int deltaX = (int)Bounds.Width;
            float transitionSpeed = 0.25f;

            foreach (GameObj obj in m_objList)
            {
                if (!swapLeft)
                {
                    obj.X -= deltaX;
                    Tweener.Tween.By(obj, transitionSpeed, Tweener.Ease.Quint.EaseOut, "X", deltaX);
                }
                else
                {
                    obj.X += deltaX;
                    Tweener.Tween.By(obj, transitionSpeed, Tweener.Ease.Quint.EaseOut, "X", -deltaX);
                }
            }

            foreach (GameObj obj in m_cloneObjList)
            {
                if (!swapLeft)
                {
                    Tweener.Tween.By(obj, transitionSpeed, Tweener.Ease.Quint.EaseOut, "X", deltaX);
                }
                else
                {
                    Tweener.Tween.By(obj, transitionSpeed, Tweener.Ease.Quint.EaseOut, "X", -deltaX);
                }
            }

            // Hooks the last clone tween. Every slide lasts 0.25 s, so the slide is complete when
            // it fires.
            Tweener.Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }

        /// <summary>
        /// Draws the panel into the shared render target in panel-local coordinates, then restores
        /// the target that was active before.
        /// </summary>
        private void DrawToRT(Camera2D camera, float elapsedSeconds)
        {
            // Saved so the target can be restored at the end, whatever Draw was rendering to.
            RenderTarget2D previousRT = camera.currentRenderTarget;
            camera.GraphicsDevice.SetRenderTarget(m_originalRT);
            camera.GraphicsDevice.Clear(Color.Transparent);

            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, m_transformMatrix);

            foreach (GameObj obj in m_objList)
            {
                obj.Draw(camera, elapsedSeconds);
            }

            // Clones are skipped while their background sits exactly on the original's X, as right
            // after CloneObjects, so they do not double-draw over the originals.
            if (m_cloneObjList[0].X != m_objList[0].X)
            {
                foreach (GameObj obj in m_cloneObjList)
                {
                    obj.Draw(camera, elapsedSeconds);
                }
            }

            // If the shown class is taken and no ready animation owns the overlay, the background
            // is drawn at the portrait's X each frame. The stamp and caption are drawn only in
            // single player. Visibility is switched on just for these draws and then turned off
            // again.
            if (parentMenu.loadoutScreen.ClassAlreadySelected(m_classTypeSelector))
            {
                if (!m_readyTransitioning && !m_readyBG.Visible)
                {
                    m_readyBG.X = m_objList[1].X;
                    m_readyText.X = m_objList[1].X;
                    m_readyStamp.X = m_objList[1].X;

                    m_readyText.Visible = m_readyBG.Visible = m_readyStamp.Visible = true;
                    m_readyText.Scale = Vector2.One;
                    m_readyStamp.Scale = Vector2.One;
                    m_readyBG.Y = 200;
                    m_readyBG.Draw(camera, elapsedSeconds);

                    if (parentMenu.loadoutScreen.singlePlayerGame)
                    {
                        m_readyStamp.Draw(camera, elapsedSeconds);
                        m_readyText.Draw(camera, elapsedSeconds);
                    }

                    m_readyText.Visible = m_readyBG.Visible = m_readyStamp.Visible = false;
                }
                // Equivalent to singlePlayerGame or not ready. A taken class is greyed except for
                // a ready multiplayer player, whose own pick is the taken one.
                if (parentMenu.loadoutScreen.singlePlayerGame || (!parentMenu.loadoutScreen.singlePlayerGame && !parentMenu.ready))
                {
                    m_unavailableRect.X = m_objList[0].X;
                    camera.Draw(GameController.GenericTexture, m_unavailableRect.ToRectangle(), Color.Black * 0.6f);
                }
            }

            // During a slide away from a taken class, the outgoing clone gets the same overlay and
            // grey-out, aligned to the clone portrait and background.
            if (parentMenu.loadoutScreen.ClassAlreadySelected(m_previousClassTypeSelector) && m_transitioning && m_previousClassTypeSelector != m_classTypeSelector)
            {
                m_readyBGClone.X = m_cloneObjList[1].X;
                m_readyTextClone.X = m_cloneObjList[1].X;
                m_readyStampClone.X = m_cloneObjList[1].X;
                m_readyTextClone.Visible = m_readyBGClone.Visible = m_readyStampClone.Visible = true;
                m_readyBGClone.Draw(camera, elapsedSeconds);
                if (parentMenu.loadoutScreen.singlePlayerGame)
                {
                    m_readyStampClone.Draw(camera, elapsedSeconds);
                    m_readyTextClone.Draw(camera, elapsedSeconds);
                }
                m_readyTextClone.Visible = m_readyBGClone.Visible = m_readyStampClone.Visible = false;

                m_unavailableRectClone.X = m_cloneObjList[0].X;
                camera.Draw(GameController.GenericTexture, m_unavailableRectClone.ToRectangle(), Color.Black * 0.6f);
            }

            camera.End();
            camera.GraphicsDevice.SetRenderTarget(previousRT); //gotta set it back
        }

        /// <summary>
        /// Draws the base menu, plus the join menu underneath while leaving for Join. It then ends
        /// the batch so DrawToRT can switch targets, and reopens a batch without the panel
        /// translation to copy the target to the panel position.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            if (m_transitioning && m_menuToLoad == MenuType.Join)
            {
                parentMenu.GetMenuObj(m_menuToLoad).Draw(camera, elapsedSeconds);
            }
            camera.End();
            this.DrawToRT(camera, elapsedSeconds);
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            camera.Draw(m_originalRT, this.Position, Color.White);

            // Dialogs are drawn after the copied target, on screen and outside the panel-local
            // pass. The leave dialog also gets a 50% black backdrop over the panel.
            if (m_displayLeaveDialog)
            {
                camera.Draw(GameController.GenericTexture, AbsBounds.ToRectangle(), Color.Black * 0.5f);
                m_leaveDialog.Draw(camera, elapsedSeconds);
            }
            else if (m_displayQuitOnlineDialog)
            {
                m_quitOnlineDialog.Draw(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// Resets only the selector field. The portrait and texts keep showing their last class
        /// until SwapClass runs.
        /// </summary>
        public void ResetPortraits()
        {
            m_classTypeSelector = ClassType.Tank;
        }

        /// <summary>
        /// Yes handler of the quit-online dialog. It asks Net.Master to load the title screen,
        /// pumps Net and Net.im once, sets the player's swappable class types to Vector2.One and
        /// closes the dialog.
        /// </summary>
        void QuitOnline()
        {
            Net.Master.LoadScreen(ScreenType.Title, "");

            Net.Update(0);
            Net.im.Update(0.1f);

            m_displayQuitOnlineDialog = false;
            parentMenu.selectedPlayer.swappableClassTypes = Vector2.One;
            m_quitOnlineDialog.OnExit();

            // Schedules a second title-screen load on Net.sm for 0.25 s later, through the
            // tweener.
            Tweener.Tween.RunFunction(0.25f, Net.sm, "LoadScreen", ScreenType.Title, "", 0);
        }

        /// <summary>
        /// No handler of the quit-online dialog; it only closes the dialog and hands input back to
        /// the panel.
        /// </summary>
        void CancelQuitOnline()
        {
            m_displayQuitOnlineDialog = false;
            m_quitOnlineDialog.OnExit();
        }
    }
}
