using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    /// <summary>
    /// The loadout menu where a joined player picks one of the save profiles, listed by name with story progress and
    /// total gold (or as an empty slot). A saved profile is loaded for the player (on to character select), an empty
    /// one is made (on to create profile); a profile another player uses is greyed out and cannot be picked. Delete
    /// erases a saved profile and its controls once a dialog confirms it. Cancel lets the player go, back to the join menu.
    /// </summary>
    class SelectProfileMenuObj : MenuObj
    {
        private const float SLOT_SPACING = 50;

        private int m_selectionIndex;
        private MenuType m_menuToLoad;

        private SpriteObj m_bg;
        private BrawlerTextObj m_titleText;
        private SpriteObj m_selectedBar;
        private ClickableTextObj[] m_nameTextArray;
        private BrawlerTextObj[] m_infoTextArray;
        private List<GameObj> m_fadeObjsList;
        private List<Vector2> m_storedPosList;
        private OptionsSmallDialogObj m_deleteDialog;
        private bool m_displayDeleteDialog;

        public SelectProfileMenuObj(MenuSubscreen parentMenu) : base(parentMenu)
        {
            menuType = MenuType.SelectProfile;
            m_nameTextArray = new ClickableTextObj[SaveManager.MAX_PROFILES];
            m_infoTextArray = new BrawlerTextObj[SaveManager.MAX_PROFILES];
            m_fadeObjsList = new List<GameObj>();
            m_storedPosList = new List<Vector2>();
        }

        public override IEnumerable<object> LoadContent()
        {
            m_bg = new SpriteObj("LoadoutUI_CreateProfileBackground_Sprite");
            m_bg.forceDraw = true;
            m_bg.Position = Position;
            m_fadeObjsList.Add(m_bg);

            m_titleText = new BrawlerTextObj("Banger35");
            m_titleText.forceDraw = true;
            m_titleText.TextAlign = TextAlign.Center;
            m_titleText.WidthAnchorAlign = WidthAlign.Center;
            m_titleText.HeightAnchorAlign = HeightAlign.Top;
            m_titleText.FontSize = 12;
            m_titleText.Text = LocaleBuilder.getString("LOC_ID_SELECTPROFILE_SELECTPROFILE", m_titleText);
            m_titleText.Position = new Vector2(AbsBounds.Center.X, Y + 110);
            m_titleText.TextureColor = new Color(225, 95, 56);
            m_titleText.dropShadowOffset = new Vector2(1, 2);
            m_fadeObjsList.Add(m_titleText);

            m_selectedBar = new SpriteObj("LoadoutUI_NameBar_Sprite");
            m_selectedBar.forceDraw = true;
            yield return null;

            for (int i = 0; i < SaveManager.MAX_PROFILES; i++)
            {
                ClickableTextObj nameText = new ClickableTextObj(parentMenu.game, "Banger35");
                nameText.forceDraw = true;
                nameText.TextAlign = TextAlign.Center;
                nameText.WidthAnchorAlign = WidthAlign.Center;
                nameText.HeightAnchorAlign = HeightAlign.Center;
                nameText.FontSize = 10;
                nameText.Position = new Vector2(AbsBounds.Center.X, Y + 160 + SLOT_SPACING * i);
                nameText.overrideBounds = new CDGRect(-90, -12, 180, 44);
                m_nameTextArray[i] = nameText;
                m_fadeObjsList.Add(nameText);

                BrawlerTextObj infoText = new BrawlerTextObj("Banger35");
                infoText.forceDraw = true;
                infoText.TextAlign = TextAlign.Center;
                infoText.WidthAnchorAlign = WidthAlign.Center;
                infoText.HeightAnchorAlign = HeightAlign.Center;
                infoText.FontSize = 8;
                infoText.Position = nameText.Position + new Vector2(0, 20);
                m_infoTextArray[i] = infoText;
                m_fadeObjsList.Add(infoText);
                yield return null;
            }

            m_deleteDialog = new OptionsSmallDialogObj(parentMenu.game);
            foreach (object obj in m_deleteDialog.LoadContent())
            {
                yield return obj;
            }
            m_deleteDialog.SetDialogText("LOC_ID_READYSCREEN_DELETE_PROFILE");
            m_deleteDialog.SetConfirm("LOC_ID_GENERAL_YES", DeleteProfile);
            m_deleteDialog.SetCancel("LOC_ID_GENERAL_NO", CancelDeleteProfile);
            m_deleteDialog.Position = AbsBounds.Center;
            m_deleteDialog.forceDraw = true;

            foreach (GameObj fadeObj in m_fadeObjsList)
            {
                m_storedPosList.Add(fadeObj.Position);
            }
            UpdateProfileText();
        }

        /// <summary>Reads each profile's name, story progress and total gold from its save file.</summary>
        public void UpdateProfileText()
        {
            for (int i = 0; i < SaveManager.MAX_PROFILES; i++)
            {
                int profileIndex = i + 1;
                ClickableTextObj nameText = m_nameTextArray[i];
                BrawlerTextObj infoText = m_infoTextArray[i];
                if (SaveManager.ProfileExists(profileIndex))
                {
                    SaveManager.LoadGame(profileIndex, false);
                    nameText.Text = SaveManager.LoadString(profileIndex, "playerName");
                    infoText.Text = LocaleBuilder.getString("LOC_ID_SELECTPROFILE_STORY", infoText) + " " + (int)(SaveManager.LoadFloat(profileIndex, "storyProgress") * 100) + "%   " +
                                    LocaleBuilder.getString("LOC_ID_SELECTPROFILE_TOTALGOLD", infoText) + " " + SaveManager.LoadInt(profileIndex, "totalGoldCollected");
                }
                else
                {
                    nameText.Text = LocaleBuilder.getString("LOC_ID_SELECTPROFILE_EMPTYSLOT", nameText);
                    infoText.Text = "";
                }
            }
        }

        public override void OnEnter()
        {
            // Back from character select or create profile: the profile chosen before is free again.
            parentMenu.loadoutScreen.SetProfileLocked(parentMenu.selectedProfile, false);

            for (int i = 0; i < m_fadeObjsList.Count; i++)
            {
                m_fadeObjsList[i].Position = m_storedPosList[i];
            }
            m_selectionIndex = 0;
            m_displayDeleteDialog = false;
            UpdateProfileText();
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_confirm_transition", null);
        }

        public override void OnEnterTransition()
        {
        }

        public override void OnExitTransition()
        {
            m_transitioning = true;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_confirm_transition", null);

            parentMenu.GetMenuObj(m_menuToLoad).OnEnter();
            parentMenu.GetMenuObj(m_menuToLoad).OnEnterTransition();

            foreach (GameObj fadeObj in m_fadeObjsList)
            {
                Tween.By(fadeObj, 0.25f, Ease.Cubic.EaseIn, "Y", -540);
            }
            Tween.AddEndHandlerToLastTween(this, "OnExitTransitionComplete");
        }

        public void OnExitTransitionComplete()
        {
            m_transitioning = false;
            parentMenu.SwapMenuObjs(m_menuToLoad, true);
        }

        public override void HandleInput()
        {
            if (m_transitioning)
            {
                return;
            }

            PlayerObj player = parentMenu.selectedPlayer;
            if (m_displayDeleteDialog)
            {
                m_deleteDialog.HandleInput(player.inputMap);
                return;
            }

            int lastIndex = m_selectionIndex;
            bool confirm = false;

            if (player.useKeyboard)
            {
                for (int i = 0; i < SaveManager.MAX_PROFILES; i++)
                {
                    m_nameTextArray[i].HandleInputClickCheck();
                    if (m_nameTextArray[i].highlighted)
                    {
                        m_selectionIndex = i;
                        confirm = m_nameTextArray[i].clicked;
                    }
                }
            }

            if (player.inputMap.JustPressed(PlayerAction.Menu_Up, BrawlerMap.Locking.LOCK_IGNORE) || player.inputMap.JustPressed(PlayerAction.Menu_AltUp, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_selectionIndex = (m_selectionIndex + SaveManager.MAX_PROFILES - 1) % SaveManager.MAX_PROFILES;
            }
            else if (player.inputMap.JustPressed(PlayerAction.Menu_Down, BrawlerMap.Locking.LOCK_IGNORE) || player.inputMap.JustPressed(PlayerAction.Menu_AltDown, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_selectionIndex = (m_selectionIndex + 1) % SaveManager.MAX_PROFILES;
            }

            if (m_selectionIndex != lastIndex)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Typewriter/sfx_fe_typewriter_change_select", null);
            }

            if (confirm || player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE))
            {
                ConfirmProfile(player);
            }
            else if (player.inputMap.JustPressed(PlayerAction.Menu_Delete, BrawlerMap.Locking.LOCK_IGNORE))
            {
                int profileIndex = m_selectionIndex + 1;
                if (SaveManager.ProfileExists(profileIndex) && !parentMenu.loadoutScreen.GetProfileLocked(profileIndex))
                {
                    m_deleteDialog.Reset();
                    m_deleteDialog.OnEnter();
                    m_displayDeleteDialog = true;
                }
            }
            else if (player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_menuToLoad = MenuType.Join;
                parentMenu.game.PlayerManager.DeactivatePlayer(player);
                OnExit();
                OnExitTransition();
            }
        }

        private void ConfirmProfile(PlayerObj player)
        {
            int profileIndex = m_selectionIndex + 1;
            if (parentMenu.loadoutScreen.GetProfileLocked(profileIndex))
            {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", null);
                return;
            }

            parentMenu.selectedProfile = (sbyte)profileIndex;
            parentMenu.loadoutScreen.SetProfileLocked(profileIndex, true);
            if (SaveManager.ProfileExists(profileIndex))
            {
                player.profileIndex = (sbyte)profileIndex;
                SaveManager.LoadGame(profileIndex);
                SaveManager.LoadControls(player, parentMenu.game.cultureInfo);
                m_menuToLoad = MenuType.CharacterSelect;
            }
            else
            {
                m_menuToLoad = MenuType.CreateProfile;
            }
            OnExit();
            OnExitTransition();
        }

        private void DeleteProfile()
        {
            m_displayDeleteDialog = false;
            m_deleteDialog.OnExit();
            SaveManager.DeleteProfile(m_selectionIndex + 1);
            SaveManager.DeleteControlsProfile(m_selectionIndex + 1);
            parentMenu.loadoutScreen.UpdateAllProfiles();
        }

        private void CancelDeleteProfile()
        {
            m_displayDeleteDialog = false;
            m_deleteDialog.OnExit();
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (m_transitioning)
            {
                parentMenu.GetMenuObj(m_menuToLoad).Draw(camera, elapsedSeconds);
            }
            base.Draw(camera, elapsedSeconds);

            m_bg.Draw(camera, elapsedSeconds);
            m_titleText.Draw(camera, elapsedSeconds);
            m_selectedBar.Position = m_nameTextArray[m_selectionIndex].Position;
            m_selectedBar.Draw(camera, elapsedSeconds);
            for (int i = 0; i < SaveManager.MAX_PROFILES; i++)
            {
                float opacity = parentMenu.loadoutScreen.GetProfileLocked(i + 1) ? 0.4f : 1;
                m_nameTextArray[i].Opacity = opacity;
                m_infoTextArray[i].Opacity = opacity;
                m_nameTextArray[i].Draw(camera, elapsedSeconds);
                m_infoTextArray[i].Draw(camera, elapsedSeconds);
            }
            if (m_displayDeleteDialog)
            {
                m_deleteDialog.Draw(camera, elapsedSeconds);
            }
        }
    }
}
