/*
 * Runs the squad loadout screen. Up to four players join, pick a profile and choose a class here,
 * each in one of four side-by-side subscreens, before play starts either from the title flow or
 * partway through a game. LoadContent builds the subscreens and the shared banner and prompt
 * objects a step at a time, and OnEnter resets them, plays the entry tweens and locks the profiles
 * that active players already hold. Each Update rebinds the input prompts, picks which bottom-bar
 * message to show and reads the ready count to move between local co-op, the single-player flow
 * with a second controlled character, and LoadNextScreen. Online, NetUpdaterStep sends every local
 * player's menu state each step, and HandleLoadoutStateMessage replays a remote player's state
 * onto that player's subscreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using InputSystem2;
using JalmeVik;
using CDGCore;
using Tweener;
using Ease = Tweener.Ease;
using FMOD.Studio;

namespace Brawler2D
{
    /// <summary>
    /// Holds the four MenuSubscreen panels and coordinates them. It owns the shared prompts, the
    /// top banner, the host badge and the message bar, and it decides when the group is ready to
    /// leave the screen.
    /// </summary>
    class LoadoutScreen : BrawlerScreen
    {
        /// <summary>
        /// Handle of the looping stinger that PlayScreenStinger starts. OnExit keeps it so it can
        /// stop that same event with a fade-out.
        /// </summary>
        EventInstance m_songStinger;
        List<MenuSubscreen> m_menuList;//0 is the host
        /// <summary>
        /// Mask effect that ClassAlreadySelected-driven graying and other subscreen drawing can
        /// reach through the maskShader property. It comes from the non-disposable content manager,
        /// so Dispose here leaves it alone.
        /// </summary>
        Effect m_alphaMaskShader;

        PlayerActionTextObj m_confirmText;
        PlayerActionTextObj m_navigateText;
        PlayerActionTextObj m_backText;
        PlayerActionTextObj m_deleteText;
        PlayerActionTextObj m_inviteFriend;

        /// <summary>
        /// Records whether the lock tweens on subscreens 1 to 3 have already been issued. Update
        /// uses it so the lock and unlock sounds and tweens fire once per change instead of every
        /// frame.
        /// </summary>
        bool m_screensLocked;
        bool m_singlePlayerGame; //False if 2 player game

        /// <summary>
        /// Six slots, indexed by profile number minus one, so profile 1 is slot 0.
        /// </summary>
        bool[] m_profilesLocked; //Scrolling through profile menus will gray out locked profiles

        bool m_onTitleScreen;

        //Controlling second character only applies to singleplayer games
        bool m_controllingSecondCharacter;


        bool m_characterSelectOnly; //Toggled when the in game loadout screen is displayed (merchant store for now)

        //Top banner textures
        SpriteObj m_topBannerPlate;
        /// <summary>
        /// Stretched horizontally in OnEnter and RefreshTextObjs so it fits the localized banner
        /// text.
        /// </summary>
        SpriteObj m_topBannerNamePlate;
        SpriteObj m_topBannerPipes;
        BrawlerTextObj m_topBannerText;

        //Bottom Input icon Bar
        SpriteObj m_inputBar;

        /// <summary>
        /// Host badge in the top-left corner. ResetPositions scales it to zero and
        /// OnEnterTransition pops it back to full size.
        /// </summary>
        SpriteObj m_hostBG;
        BrawlerTextObj m_hostBGText;

        /// <summary>
        /// One bar at y 390 spans the full 960 width and is shared by all four prompt messages.
        /// Whichever Display method ran last decides the text shown in m_singlePlayerText.
        /// </summary>
        CDGRect m_singlePlayerBar;
        PlayerActionTextObj m_singlePlayerText;

        /// <summary>
        /// Draw shows the bar when any of these four flags is set. Update sets and clears the first
        /// three from the ready count and game mode.
        /// </summary>
        bool m_displaySinglePlayerText;
        bool m_displayChooseSecondPlayerText;
        bool m_displayOnlineGameReadyText;
        bool m_displayOnlineGameOverText;

        /// <summary>
        /// Built only in NetHandlerInit, so it stays null offline. Draw checks m_networkText for
        /// null before using the pair.
        /// </summary>
        CDGRect m_networkBar;
        /// <summary>
        /// Non-null only while the leave-online dialog from LeaveOnlineAsk is open. During that
        /// time HandleInput sends every input to the dialog and nothing else.
        /// </summary>
        OptionsDialogObj m_leaveOnline;
        PlayerActionTextObj m_networkText;
        /// <summary>
        /// Peer count from the previous NetUpdaterStep. A difference from the current count marks a
        /// lobby change and forces a full sync.
        /// </summary>
        int oldLobbySize;


        public bool characterSelectOnly
        {
            get { return m_characterSelectOnly; }
            set { m_characterSelectOnly = value; }
        }

        /// <summary>
        /// Counts only subscreens that are both marked ready and sitting on CharacterSelect. A
        /// ready flag left set on any other menu type adds nothing to the count.
        /// </summary>
        public byte playerReadyCount
        {
            get
            {
                byte playerCount = 0;
                foreach (MenuSubscreen menu in m_menuList)
                {
                    if (menu.ready && menu.currentMenuType == MenuType.CharacterSelect)
                        playerCount++;
                }

                return playerCount;
            }
        }

        public bool choosingSecondCharacter
        {
            get { return m_controllingSecondCharacter; }
        }

        public MenuSubscreen GetMenuSubscreen(int index)
        {
            return m_menuList[index];
        }

        public bool onTitleScreen
        {
            get { return m_onTitleScreen; }
            set { m_onTitleScreen = value; }
        }

        /// <summary>
        /// Takes a 1-based profile number and reads slot profileIndex - 1. Unlike SetProfileLocked
        /// it has no guard, so callers must pass a value from 1 to 6.
        /// </summary>
        public bool GetProfileLocked(int profileIndex)
        {
            return m_profilesLocked[profileIndex - 1];
        }

        /// <summary>
        /// Profile numbers of zero or below are ignored, so a player with no profile (index 0) can
        /// be passed in safely from OnEnter's loop.
        /// </summary>
        public void SetProfileLocked(int profileIndex, bool state)
        {
            if (profileIndex <= 0)
                return;

            m_profilesLocked[profileIndex - 1] = state;
        }

        /// <summary>
        /// Online play is never treated as single player, even when m_singlePlayerGame was set
        /// while offline.
        /// </summary>
        public bool singlePlayerGame
        {
            //Is single player 
            get { return !BlitNet.Online && m_singlePlayerGame; }
        }

        public Effect maskShader
        {
            get { return m_alphaMaskShader; }
        }

        //Gray out class icons of both players
        public bool ClassAlreadySelected(ClassType classType)
        {
            // Decides whether a class icon should be grayed out. It returns false outright when
            // duplicates are allowed in local multiplayer, or when only one player is active and
            // the single-player prompt is up. In single player it compares against the host
            // subscreen's other class slot. Otherwise it grays the class out if any subscreen past
            // the profile steps, and already ready when it is on CharacterSelect, has a selected
            // player whose first class matches.
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (hostPlayer != null && !singlePlayerGame && hostPlayer.allowSameClass) //allowSameClass lets players have duplicate classes in local multiplayer(used for demo)
                return false;
            else if (Game.PlayerManager.numActivePlayers <= 1 && m_displaySinglePlayerText)
                return false;
            else
            {
                // In single player the host subscreen holds both characters. Picking the second
                // character blocks firstClassType, and on the title screen, before the second
                // pick, secondClassType is blocked instead.
                if (singlePlayerGame)
                {
                    // Outside the title screen, while still on the first pick, nothing is blocked.
                    if (!choosingSecondCharacter && !onTitleScreen)
                    {
                        //Single player, only join first player
                        return false;
                    }
                    else if (choosingSecondCharacter && m_menuList[0].firstClassType == classType)
                        return true;
                    else if (!choosingSecondCharacter && m_menuList[0].secondClassType == classType)
                        return true;
                    else
                        return false;
                }
                else
                {
                    // A subscreen that is on CharacterSelect but not yet ready is skipped, so two
                    // players can browse the same class until one of them confirms it.
                    foreach (MenuSubscreen menu in m_menuList)
                    {
                        //Locked, on join, and create profile all refer to the first menu state, which I don't want to check because ClassType will always be the same (None)
                        if (menu.currentMenuType != MenuType.Join &&
                            menu.currentMenuType != MenuType.NetworkJoin &&
                            menu.currentMenuType != MenuType.SelectProfile &&
                            menu.currentMenuType != MenuType.CreateProfile && //On create profile (we have no class type

                            (menu.currentMenuType != MenuType.CharacterSelect || menu.ready) &&
                            menu.currentMenuType != MenuType.Locked &&

                            menu.selectedPlayer != null && //Make sure player isn't null
                            menu.firstClassType == classType)
                        {
                            return true;
                        }
                    }
                }
                // Reached when no ready subscreen holds this class.
                return false;
            }
        }

        /// <summary>
        /// Per player index, whether that local player was on a profile menu during the last
        /// NetUpdaterStep. Moving from a profile menu back to character select triggers one full
        /// sync on the next step.
        /// </summary>
        bool[] profileIndex = new bool[4];

        public LoadoutScreen(GameController game)
            : base(game)
        {
            m_menuList = new List<MenuSubscreen>();
            m_screenType = ScreenType.Loadout;
            // Six profile slots, matching the 1-based indices that GetProfileLocked and
            // SetProfileLocked accept.
            m_profilesLocked = new bool[6];
            m_confirmText = null;
        }

        /// <summary>
        /// Iterator that yields null after each chunk of work, so the caller enumerating it can
        /// spread loading across frames. Nothing is built until it is enumerated, and Reset and
        /// OnEnter use every object it creates, so it must run to the end first.
        /// </summary>
        public override IEnumerable<Object> LoadContent()
        {
            int i = 0;
            while (i < 4)
            {
                MenuSubscreen menu = new MenuSubscreen(Game, this, i);

                // Four 240-wide panels placed at x 0, 240, 480 and 720 fill the 960-wide screen.
                float subscreenWidth = 240f;
                menu.Position = new Vector2((i) * subscreenWidth, 0f);

                menu.Active = true;
                menu.Visible = true;

                // Each subscreen's own loading steps are passed through one yield at a time.
                foreach (var obj in menu.LoadContent())
                    yield return null;

                m_menuList.Add(menu);
                ++i;
            }

            // The five prompt texts start bound to player index 0. Update later rebinds them every
            // frame to the first local active player.
            m_navigateText = new PlayerActionTextObj("RobotoBold20Squeezed");
            m_navigateText.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_navigateText.Text = "[" + PlayerAction.Left + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText).ToUpper(); ;
            m_navigateText.FontSize = 8;
            m_navigateText.forceDraw = true;
            m_navigateText.TextAlign = TextAlign.Right;
            m_navigateText.WidthAnchorAlign = WidthAlign.Right;
            m_navigateText.X = 840f;
            m_navigateText.Y = 35f;
            m_navigateText.dropShadowOffset = Vector2.One;

            yield return null;

            m_confirmText = new PlayerActionTextObj("RobotoBold20Squeezed");
            m_confirmText.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_confirmText.Text = "[" + PlayerAction.Menu_Confirm + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_CONFIRM", m_confirmText).ToUpper(); ;
            m_confirmText.FontSize = m_navigateText.FontSize;
            m_confirmText.forceDraw = true;
            m_confirmText.TextAlign = TextAlign.Right;
            m_confirmText.WidthAnchorAlign = WidthAlign.Right;
            m_confirmText.X = 110f;
            m_confirmText.Y = m_navigateText.Y;
            m_confirmText.dropShadowOffset = Vector2.One;

            yield return null;

            m_backText = new PlayerActionTextObj("RobotoBold20Squeezed");
            m_backText.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_backText.Text = "[" + PlayerAction.Menu_Cancel + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_BACK", m_backText).ToUpper(); ;
            m_backText.FontSize = m_navigateText.FontSize;
            m_backText.forceDraw = true;
            m_backText.TextAlign = TextAlign.Right;
            m_backText.WidthAnchorAlign = WidthAlign.Right;
            // Back and delete are placed after the previous text's right edge plus 80.
            // ResetPositions replaces these positions with a centered row when the screen is
            // entered.
            m_backText.X = m_confirmText.AbsBounds.Right + 80f;
            m_backText.Y = m_navigateText.Y;
            m_backText.dropShadowOffset = Vector2.One;

            m_deleteText = new PlayerActionTextObj("RobotoBold20Squeezed");
            m_deleteText.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_deleteText.Text = "[" + PlayerAction.Menu_Delete + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_DELETE", m_deleteText).ToUpper(); ;
            m_deleteText.FontSize = m_navigateText.FontSize;
            m_deleteText.forceDraw = true;
            m_deleteText.TextAlign = TextAlign.Right;
            m_deleteText.WidthAnchorAlign = WidthAlign.Right;
            m_deleteText.X = m_backText.AbsBounds.Right + 80f;
            m_deleteText.Y = m_navigateText.Y;
            m_deleteText.dropShadowOffset = Vector2.One;

            yield return null;

            m_inviteFriend = new PlayerActionTextObj("RobotoBold20Squeezed");
            m_inviteFriend.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_inviteFriend.Text = "[" + PlayerAction.Menu_Invite + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_INVITE", m_inviteFriend); ;
            m_inviteFriend.FontSize = m_navigateText.FontSize;
            m_inviteFriend.forceDraw = true;
            m_inviteFriend.TextAlign = TextAlign.Right;
            m_inviteFriend.WidthAnchorAlign = WidthAlign.Right;
            // The invite prompt is chained from the navigate text, not from delete, and Draw shows
            // it only when online play is enabled and active.
            m_inviteFriend.X = m_navigateText.AbsBounds.Right + 80f;
            m_inviteFriend.Y = m_navigateText.Y;
            m_inviteFriend.dropShadowOffset = Vector2.One;
            yield return null;

            m_singlePlayerText = new PlayerActionTextObj("RobotoBold20Squeezed");
            m_singlePlayerText.FontSize = 12;
            m_singlePlayerText.TextAlign = TextAlign.Center;
            m_singlePlayerText.WidthAnchorAlign = WidthAlign.Center;
            m_singlePlayerText.HeightAnchorAlign = HeightAlign.Center;
            m_singlePlayerText.forceDraw = true;
            yield return null;

            // A 70-high bar at y 390, with the message text centered in it.
            m_singlePlayerBar = new CDGRect(0f, 390f, 960f, 70f);
            m_singlePlayerText.Position = m_singlePlayerBar.Center;

            yield return null;

            //Top banner for main menu that shows the game mode
            {
                m_topBannerPlate = new BrawlerSpriteObj("MapTopBannerPlate_Sprite");
                m_topBannerPlate.forceDraw = true;
                m_topBannerPlate.Position = new Vector2(480f, 0f);

                yield return null;

                m_topBannerNamePlate = new BrawlerSpriteObj("MapTopBannerNamePlate_Sprite");
                m_topBannerNamePlate.forceDraw = true;
                m_topBannerNamePlate.Position = new Vector2(480f, 0f);

                yield return null;

                m_topBannerPipes = new BrawlerSpriteObj("MapTopBannerPipes_Sprite");
                m_topBannerPipes.forceDraw = true;
                m_topBannerPipes.Position = new Vector2(480f, 0f);

                yield return null;

                m_topBannerText = new BrawlerTextObj("AllertaStencil35");
                m_topBannerText.FontSize = 15f;
                m_topBannerText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_SQUAD_LOADOUT", m_topBannerText);
                m_topBannerText.TextureColor = new Color(255, 221, 0);
                m_topBannerText.dropShadowOffset = new Vector2(0f, 2f);
                m_topBannerText.TextAlign = TextAlign.Center;
                m_topBannerText.WidthAnchorAlign = WidthAlign.Center;
                m_topBannerText.HeightAnchorAlign = HeightAlign.Center;
                m_topBannerText.Position = new Vector2(480f, 24f);

                yield return null;
            }

            //Host icon
            {
                m_hostBG = new SpriteObj("HostIcon_BG");
                m_hostBG.forceDraw = true;
                m_hostBG.Position = Vector2.Zero;
                // Badge and its label share the same -20 rotation so the text lines up with the
                // tilted background.
                m_hostBG.Rotation = -20;

                yield return null;

                m_hostBGText = new BrawlerTextObj("Banger35");
                m_hostBGText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
                m_hostBGText.forceDraw = true;
                m_hostBGText.Rotation = m_hostBG.Rotation;
                m_hostBGText.outlineWidth = 1;
                m_hostBGText.outlineColour = Color.Black;
                m_hostBGText.TextureColor = Color.White;
                m_hostBGText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_NETWORK_HOST_FONT_SIZE");
                m_hostBGText.Text = LocaleBuilder.getString("LOC_ID_NETWORK_HOST", m_hostBGText);

                yield return null;
            }

            // Shaders/BWMaskShader, loaded once and exposed through maskShader.
            m_alphaMaskShader = Game.nonDisposableContent.Load<Effect>("Shaders/BWMaskShader");

            m_inputBar = new SpriteObj("LoadoutUI_InputBar_Sprite");
            m_inputBar.forceDraw = true;
            m_inputBar.Position = new Vector2(0, 540f);
            m_inputBar.Opacity = 0.5f;

            yield return null;

            // Base screen content is loaded last, after all of this screen's own objects exist.
            foreach (var obj in base.LoadContent())
                yield return null;
        }

        /// <summary>
        /// Subscreens are initialized before the base screen, in list order.
        /// </summary>
        public override void Initialize()
        {
            foreach (MenuSubscreen menu in m_menuList)
                menu.Initialize();

            base.Initialize();
        }

        /// <summary>
        /// Puts the subscreens and all shared objects back to their layout defaults without
        /// reloading them, then runs Initialize again. OnEnter calls it on every entry.
        /// </summary>
        public void Reset()
        {
            // Stops every running tween, including the entry tweens from an earlier visit, so the
            // positions set below are not overwritten mid-animation.
            Tween.StopAll(false);

            for (int i = 0; i < 4; ++i)
            {
                MenuSubscreen menu = m_menuList[i];

                float subscreenWidth = 240f;
                menu.Position = new Vector2((i) * subscreenWidth, 0f);

                menu.Active = true;
                menu.Visible = true;
            }

            m_navigateText.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_navigateText.Text = "[" + PlayerAction.Left + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText).ToUpper(); ;
            m_navigateText.FontSize = 8;
            m_navigateText.forceDraw = true;
            m_navigateText.TextAlign = TextAlign.Right;
            m_navigateText.WidthAnchorAlign = WidthAlign.Right;
            m_navigateText.X = 840f;
            m_navigateText.Y = 35f;
            m_navigateText.dropShadowOffset = Vector2.One;

            m_confirmText.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_confirmText.Text = "[" + PlayerAction.Menu_Confirm + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_CONFIRM", m_confirmText); ;
            m_confirmText.FontSize = m_navigateText.FontSize;
            m_confirmText.forceDraw = true;
            m_confirmText.TextAlign = TextAlign.Right;
            m_confirmText.WidthAnchorAlign = WidthAlign.Right;
            m_confirmText.X = 110f;
            m_confirmText.Y = m_navigateText.Y;
            m_confirmText.dropShadowOffset = Vector2.One;

            m_backText.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_backText.Text = "[" + PlayerAction.Menu_Cancel + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_BACK", m_backText); ;
            m_backText.FontSize = m_navigateText.FontSize;
            m_backText.forceDraw = true;
            m_backText.TextAlign = TextAlign.Right;
            m_backText.WidthAnchorAlign = WidthAlign.Right;
            m_backText.X = m_confirmText.AbsBounds.Right + 80f;
            m_backText.Y = m_navigateText.Y;
            m_backText.dropShadowOffset = Vector2.One;

            m_deleteText.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_deleteText.Text = "[" + PlayerAction.Menu_Delete + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_DELETE", m_deleteText); ;
            m_deleteText.FontSize = m_navigateText.FontSize;
            m_deleteText.forceDraw = true;
            m_deleteText.TextAlign = TextAlign.Right;
            m_deleteText.WidthAnchorAlign = WidthAlign.Right;
            m_deleteText.X = m_backText.AbsBounds.Right + 80f;
            m_deleteText.Y = m_navigateText.Y;
            m_deleteText.dropShadowOffset = Vector2.One;

            m_inviteFriend.player = Game.PlayerManager.GetPlayerAtPlayerIndex(0);
            m_inviteFriend.Text = "[" + PlayerAction.Menu_Invite + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_INVITE", m_inviteFriend); ;
            m_inviteFriend.FontSize = m_navigateText.FontSize;
            m_inviteFriend.forceDraw = true;
            m_inviteFriend.TextAlign = TextAlign.Right;
            m_inviteFriend.WidthAnchorAlign = WidthAlign.Right;
            m_inviteFriend.X = m_navigateText.AbsBounds.Right + 80f;
            m_inviteFriend.Y = m_navigateText.Y;
            m_inviteFriend.dropShadowOffset = Vector2.One;

            m_singlePlayerText.FontSize = 12;
            m_singlePlayerText.TextAlign = TextAlign.Center;
            m_singlePlayerText.WidthAnchorAlign = WidthAlign.Center;
            m_singlePlayerText.HeightAnchorAlign = HeightAlign.Center;
            m_singlePlayerText.forceDraw = true;

            m_singlePlayerBar = new CDGRect(0f, 390f, 960f, 70f);
            m_singlePlayerText.Position = m_singlePlayerBar.Center;

            //Top banner for main menu that shows the game mode
            m_topBannerPlate.forceDraw = true;
            m_topBannerPlate.Position = new Vector2(480f, 0f);

            m_topBannerNamePlate.forceDraw = true;
            m_topBannerNamePlate.Position = new Vector2(480f, 0f);

            m_topBannerPipes.forceDraw = true;
            m_topBannerPipes.Position = new Vector2(480f, 0f);

            m_topBannerText.FontSize = 15f;
            m_topBannerText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_SQUAD_LOADOUT", m_topBannerText);
            m_topBannerText.TextureColor = new Color(255, 221, 0);
            m_topBannerText.dropShadowOffset = new Vector2(0f, 2f);
            m_topBannerText.TextAlign = TextAlign.Center;
            m_topBannerText.WidthAnchorAlign = WidthAlign.Center;
            m_topBannerText.HeightAnchorAlign = HeightAlign.Center;
            m_topBannerText.Position = new Vector2(480f, 22f);

            //Host icon
            m_hostBG.forceDraw = true;
            m_hostBG.Position = Vector2.Zero;
            m_hostBG.Rotation = -20;

            m_hostBGText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_hostBGText.forceDraw = true;
            m_hostBGText.Rotation = m_hostBG.Rotation;
            m_hostBGText.outlineWidth = 1;
            m_hostBGText.outlineColour = Color.Black;
            m_hostBGText.TextureColor = Color.White;
            m_hostBGText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_NETWORK_HOST_FONT_SIZE");
            m_hostBGText.Text = LocaleBuilder.getString("LOC_ID_NETWORK_HOST", m_hostBGText);

            m_inputBar.forceDraw = true;
            m_inputBar.Position = new Vector2(0, 540f);
            m_inputBar.Opacity = 0.5f;

            // Re-runs Initialize so every subscreen is initialized again after the reset.
            this.Initialize();
        }

        /// <summary>
        /// Entry sequence. It clears per-visit state, works out whether this screen was reached
        /// from the title, resets layout and text, rebinds the prompts to the host or main player,
        /// starts the music and fade, and locks the profiles of active players. Only after all of
        /// that does it reset and enter each subscreen and start the entry transition.
        /// </summary>
        public override void OnEnter()
        {
            Console.WriteLine("Active Players: " + Net.pm.numActivePlayers);

            m_leaveOnline = null;

            var players = Net.pm.playerArray;
            var playerCount = Net.pm.playerArray_count;
            for (int i = 0; i < playerCount; ++i)
            {
                players[i].ClearDialoguesSeen();
            }

            var screens = Game.ScreenManager.GetScreens();
            // The screen just below the top of the stack is the one this screen was opened over,
            // which requires at least two screens to be present.
            var lastScreenType = (screens[screens.Length - 2] as BrawlerScreen).screenType;

            m_onTitleScreen = false;
            // Coming from Title or XBOOnlineInit counts as starting from the title. That choice
            // decides music handling, class graying and where LoadNextScreen goes.
            if (lastScreenType == ScreenType.Title || lastScreenType == ScreenType.XBOOnlineInit)
                m_onTitleScreen = true;

            // Networked object state is reset when online or starting fresh from the title, but
            // not when this screen opens over a running local game.
            if (BlitNet.Online || m_onTitleScreen)
            {
                ArenaZone.NetReset();
                EnemyObj.NetReset();
                LogicSet.NetReset();
                TriggerObj.NetReset();
                ContextSensitiveObj.NetReset();
                TransitionZone.NetReset();
            }

            uP2P.rich("RichPresenceParty", LocaleBuilder.getResourceString("LOC_ID_RICH_PRESENCE_PARTY_DESCRIPTION")); 

            Reset();
            RefreshTextObjs();

            Game.ScreenManager.disableControllerCheck = false;

            // With no active players yet and a known host controller, the lobby is asked to claim
            // the host's gamepad.
            if (Game.PlayerManager.numActivePlayers == 0 && this.hostControllerIndex >= 0)
            {
                BlitNet.Lobby.RequestGamepad((byte)this.hostControllerIndex);
            }

            m_topBannerNamePlate.ScaleX = 1f;
            // The name plate is stretched to the banner text width plus 50. For example, 200-wide
            // text on a 125-wide plate gives a ScaleX of 250 / 125 = 2. Resetting to 1 first keeps
            // the result from compounding a previous stretch.
            m_topBannerNamePlate.ScaleX = (m_topBannerText.AbsBounds.Width + 50f) / m_topBannerNamePlate.Bounds.Width;

            PlayerObj hostOrMainPlayer = Net.pm.getMainPlayerOrHost;
            if (hostOrMainPlayer != null) //We need to make sure a player exists before assigning m_PlayerActionTextObj (to satisfy the PlayerActionTextObj.UpdateText() function)
            {
                m_deleteText.player = hostOrMainPlayer;
                m_inviteFriend.player = hostOrMainPlayer;
                m_backText.player = hostOrMainPlayer;
                m_confirmText.player = hostOrMainPlayer;
                m_navigateText.player = hostOrMainPlayer;

                if (!hostOrMainPlayer.inputMap.useKeyboard)
                {
                    m_navigateText.Text = "[" + PlayerAction.Left + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText).ToUpper(); ;
                }
                else
                {
                    m_navigateText.Text = "[ArrowKey_All] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText).ToUpper(); ;
                }

                //Enter
                PlayerAction confirmInputType = PlayerAction.Menu_Confirm;
                PlayerAction backInputType = PlayerAction.Menu_Cancel;
                PlayerAction deleteInputType = PlayerAction.Menu_Delete;
                PlayerAction inviteInputType = PlayerAction.Menu_Invite;


                // Unlike the navigate text, these four labels are built without ToUpper here.
                m_confirmText.Text = "[" + confirmInputType + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_CONFIRM", m_confirmText);
                m_backText.Text = "[" + backInputType + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_BACK", m_backText);
                m_deleteText.Text = "[" + deleteInputType + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_DELETE", m_deleteText);
                m_inviteFriend.Text = "[" + inviteInputType + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_INVITE", m_inviteFriend);
            }

            fadeOpacity = 0f;
            // The black backdrop fades from 0 to 0.8 opacity over a quarter second. Draw
            // multiplies it into the backdrop color.
            Tween.To(this, 0.25f, Tween.EaseNone, "fadeOpacity", 0.8f);

            if (onTitleScreen)
            {
                // From the title, the title music is faded out. In game, the running music is only
                // paused, and OnExit resumes it.
                StopMusic(STOP_MODE.ALLOWFADEOUT); //Stop title screen music;
            }
            else
            {
                GameController.soundManager.PauseAllMusic();
            }

            // The stinger starts 0.25 seconds in, timed to the end of the fade, and is called by
            // name through the tween system.
            Tween.RunFunction(0.25f, this, "PlayScreenStinger");

            m_controllingSecondCharacter = false;
            m_displayChooseSecondPlayerText = false;
            m_displaySinglePlayerText = false;
            m_singlePlayerGame = false; //Set to true when character is selected(only if second character select is toggled)
            m_displayOnlineGameReadyText = false;
            m_displayOnlineGameOverText = false;

            // All six profile locks are cleared, and then each active player's profile is locked
            // again below, so only profiles in use stay grayed out.
            ResetProfileLocks();
            Game.PlayerManager.ResetAllPlayerStates(true);

            var PM = Game.PlayerManager;
            int len = PM.activePlayerArray_count;
            for (int i = 0; i < len; ++i)
            {
                PlayerObj player = PM.activePlayerArray[i];
                // The player's visual class is set to their first swappable class so it matches
                // the character select preview.
                player.SwapClass(PlayerSpawnAnimType.None, player.firstSwappableClassType); //Set player visual class because it's close to what they should be
                SetProfileLocked(player.profileIndex, true);
            }

            // Cleared here so the next single-player Update plays the lock sound and tweens again.
            m_screensLocked = false;
            m_menuList[0].Active = true;
            m_menuList[1].playerIndex = 1;

            // Subscreens are reset and entered only after the shared state above is settled, since
            // their OnEnter can query this screen.
            foreach (var menu in m_menuList)
            {
                menu.Reset(false);
                menu.Active = true;
                menu.OnEnter();
            }

            // The entry tweens run after ResetPositions has placed everything at its resting spot.
            OnEnterTransition();
            base.OnEnter();
        }

        /// <summary>
        /// Invoked by name from a delayed tween in OnEnter. The returned instance is kept for
        /// OnExit.
        /// </summary>
        public void PlayScreenStinger()
        {
            m_songStinger = GameController.soundManager.PlayEvent("event:/Music/sting_victory_lp", null);
        }

        /// <summary>
        /// Runs by name 0.5 seconds into OnEnterTransition. Network message polling turns on once
        /// the entry animation finishes.
        /// </summary>
        public void FinishTransition()
        {
            Net.pollMessages = true;
        }

        /// <summary>
        /// Places everything at its resting position, then offsets pieces and tweens them back. The
        /// banner drops in from 100 above, and the prompts and input bar rise 50 while fading in
        /// after 0.2 seconds.
        /// </summary>
        public void OnEnterTransition()
        {
            ResetPositions();

            // The same bounce value is subtracted and then tweened back with Tween.By, so each
            // piece ends exactly at the position ResetPositions gave it.
            float bounce = 100f;
            float delay = 0.5f;
            m_topBannerPlate.Y -= bounce;
            m_topBannerNamePlate.Y -= bounce;
            m_topBannerPipes.Y -= bounce;
            m_topBannerText.Y -= bounce;

            Tween.By(m_topBannerNamePlate, delay, Ease.Cubic.EaseOut, "Y", bounce);
            Tween.By(m_topBannerText, delay, Ease.Cubic.EaseOut, "Y", bounce);
            // Pipes and plate start 0.1 seconds after the name plate and text, which staggers the
            // banner pieces.
            Tween.By(m_topBannerPipes, delay, Ease.Cubic.EaseOut, "delay", 0.1f, "Y", bounce);
            Tween.By(m_topBannerPlate, delay, Ease.Cubic.EaseOut, "delay", 0.1f, "Y", bounce);

            // The offset added to Y here is undone by the matching -offset Tween.By calls that
            // follow.
            float offset = 50f;
            m_confirmText.Opacity = 0f;
            m_navigateText.Opacity = 0f;
            m_backText.Opacity = 0f;
            m_deleteText.Opacity = 0f;
            m_inviteFriend.Opacity = 0f;

            m_confirmText.Y += offset;
            m_navigateText.Y += offset;
            m_backText.Y += offset;
            m_deleteText.Y += offset;
            m_inviteFriend.Y += offset;
            m_inputBar.Y += offset;

            Tween.By(m_confirmText, delay, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -offset);
            Tween.To(m_confirmText, delay, Tween.EaseNone, "delay", 0.2f, "Opacity", 1);
            Tween.By(m_navigateText, delay, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -offset);
            Tween.To(m_navigateText, delay, Tween.EaseNone, "delay", 0.2f, "Opacity", 1);
            Tween.By(m_backText, delay, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -offset);
            Tween.To(m_backText, delay, Tween.EaseNone, "delay", 0.2f, "Opacity", 1);
            Tween.By(m_deleteText, delay, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -offset);
            Tween.To(m_deleteText, delay, Tween.EaseNone, "delay", 0.2f, "Opacity", 1);
            Tween.By(m_inviteFriend, delay, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -offset);
            Tween.To(m_inviteFriend, delay, Tween.EaseNone, "delay", 0.2f, "Opacity", 1);
            Tween.By(m_inputBar, delay, Ease.Cubic.EaseOut, "delay", 0.2f, "Y", -offset);

            // The host badge grows from the zero scale set in ResetPositions to full size with an
            // overshooting ease.
            Tween.To(m_hostBG, 0.2f, Ease.Back.EaseOut, "delay", 0.25f, "ScaleX", 1, "ScaleY", 1);
            Tween.To(m_hostBGText, 0.2f, Ease.Back.EaseOut, "delay", 0.25f, "ScaleX", 1, "ScaleY", 1);

            // Matches the 0.5 second tween length, so polling resumes once the main entry
            // animation ends.
            Tween.RunFunction(0.5f, this, "FinishTransition");
        }

        /// <summary>
        /// Moves the host badge and its label together by the given amount over 0.07 seconds,
        /// keeping them aligned.
        /// </summary>
        public void OnEnterBounceTransition2(float bounce)
        {
            Tween.By(m_hostBG, 0.07f, Tween.EaseNone, "Y", bounce);
            Tween.By(m_hostBGText, 0.07f, Tween.EaseNone, "Y", bounce);
        }

        /// <summary>
        /// Lays out the prompts as one centered row on y 517. The texts are right-aligned, so each
        /// X is a right edge, and the row is built right to left from x 960 with 80 between items.
        /// The whole row is then shifted left so its center lands at x 480.
        /// </summary>
        public void ResetPositions()
        {
            float offset = 80f;
            float xPos = 960f;

            //Start at far right of screen
            float yPos = 517f;

            //Lobby invite 
            if (BlitNet.Online)
            {
                // The invite prompt takes the rightmost place only when online, and it is also
                // counted in the total width below only in that case.
                m_inviteFriend.X = xPos;
                m_inviteFriend.Y = yPos;
                m_inviteFriend.Opacity = 1f;
                xPos -= m_inviteFriend.Bounds.Width + offset;
            }

            m_navigateText.X = xPos;
            m_navigateText.Y = yPos;
            m_navigateText.Opacity = 1f;
            xPos -= m_navigateText.Bounds.Width + offset;

            m_deleteText.X = xPos;
            m_deleteText.Y = yPos;
            m_deleteText.Opacity = 1f;
            xPos -= m_deleteText.Bounds.Width + offset;

            m_backText.X = xPos;
            m_backText.Y = yPos;
            m_backText.Opacity = 1f;
            xPos -= m_backText.Bounds.Width + offset;

            m_confirmText.X = xPos;
            m_confirmText.Y = yPos;
            m_confirmText.Opacity = 1f;

            // Sum of every item width plus the gaps. Offline, with widths 100, 80, 80 and 90, the
            // total is 100+80+80+80+80+80+90 = 590.
            float totalWidth = m_navigateText.Bounds.Width + offset + m_deleteText.Bounds.Width + offset + m_backText.Bounds.Width + offset + m_confirmText.Bounds.Width;
            if (BlitNet.Online)
            {
                totalWidth += offset + m_inviteFriend.Bounds.Width;
            }

            // Because the row started flush with x 960, its left edge was 960 - total, and moving
            // it to 480 - total/2 takes a shift of exactly 480 - total/2. With 590 that shift is
            // 185, so the row spans 185 to 775 and is centered on 480.
            float leftMostWidth = 480 - (totalWidth / 2);

            m_navigateText.X -= leftMostWidth;
            m_deleteText.X -= leftMostWidth;
            m_backText.X -= leftMostWidth;
            m_confirmText.X -= leftMostWidth;
            if (BlitNet.Online)
            {
                m_inviteFriend.X -= leftMostWidth;
            }

            // Only the input bar's Y is reset. It is not shifted with the texts.
            m_inputBar.Y = 540f;

            m_topBannerPlate.Position = new Vector2(480f, 0f);
            m_topBannerNamePlate.Position = new Vector2(480f, 0f);
            m_topBannerPipes.Position = new Vector2(480f, 0f);
            m_topBannerText.Position = new Vector2(480f, 24f);

            m_hostBG.Position = new Vector2(35, 35);
            // Badge and label start at zero scale so the OnEnterTransition scale tween can pop
            // them in.
            m_hostBG.Scale = Vector2.Zero;
            m_hostBGText.Position = m_hostBG.Position;
            m_hostBGText.Scale = Vector2.Zero;
        }

        /// <summary>
        /// Hands the host subscreen over to picking the second character. Clearing its ready flag
        /// drops the ready count, so Update does not start the game on the first character's ready
        /// state.
        /// </summary>
        public void SelectSecondPlayer(bool resetMenuReady)
        {
            m_controllingSecondCharacter = true;
            if (resetMenuReady)
                m_menuList[0].ready = false;
        }

        /// <summary>
        /// Returns to the first character, which is treated as already confirmed, so menu 0 is
        /// marked ready again.
        /// </summary>
        public void CancelSecondPlayerSelection()
        {
            m_controllingSecondCharacter = false;
            m_menuList[0].ready = true;
        }

        /// <summary>
        /// Input goes to the modal leave dialog if it is open. Otherwise it goes to each active
        /// subscreen and then to the online confirm checks, and base input runs last.
        /// </summary>
        public override void HandleInput()
        {
            // While the dialog is open, subscreens and the online confirm prompt get no input at
            // all.
            if (m_leaveOnline != null)
            {
                m_leaveOnline.HandleInput(null, false);
                return;
            }

            foreach (MenuSubscreen menu in m_menuList)
            {
                if (menu.Active)
                    menu.HandleInput();
            }

            {
                // The host player is found by the host controller index, and only that player's
                // confirm press is checked below.
                PlayerObj hostPlayer = Game.PlayerManager.GetPlayerAtControllerIndex(this.hostControllerIndex);
                if (!singlePlayerGame)
                {
                    // Online, only the lobby master can start the game, and only while the ready
                    // prompt is showing. The early return skips base input on the frame the game
                    // starts.
                    if (BlitNet.Online && BlitNet.Lobby.IsMaster && m_displayOnlineGameReadyText)
                    {
                        if (hostPlayer.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE))
                        {
                            LoadNextScreen();
                            return;
                        }
                    } else if (BlitNet.Online && !BlitNet.Lobby.IsMaster && m_displayOnlineGameOverText)
                    {
                        // A non-master client that sees the game-over prompt returns to the title
                        // when it confirms.
                        if (hostPlayer.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE))
                        {
                            Game.ScreenManager.LoadScreen(ScreenType.Title, "");
                        }
                    }
                }
            }

            base.HandleInput();
        }

        /// <summary>
        /// Called once the lone local player accepts the single-player prompt. It hides the lobby,
        /// marks the game as single player and moves the host subscreen to picking the second
        /// character.
        /// </summary>
        public void StartSinglePlayerGame() //Starts single player
        {
            BlitNet.Lobby.Hide(true);

            m_singlePlayerGame = true;

            SelectSecondPlayer(true);

            //Make sure second player is in heavy class
            var charMenu = m_menuList[0].GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj;
            // The character menu is pushed one class to the left so the second pick starts on a
            // different class than the first.
            if (charMenu != null)
                charMenu.ForceSwapLeft();
        }

        /// <summary>
        /// Undoes StartSinglePlayerGame. The lobby is shown again, the host subscreen goes back to
        /// its first class in the ready state, and the character menu is restored to that class.
        /// </summary>
        public void CancelSinglePlayerGame()
        {
            BlitNet.Lobby.Hide(false);

            m_singlePlayerGame = false;
            CancelSecondPlayerSelection();
            // Repeats what CancelSecondPlayerSelection already set, keeping menu 0 ready before
            // the character menu is rebuilt.
            m_menuList[0].ready = true;

            (m_menuList[0].GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj).ResetPositions();
            (m_menuList[0].GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj).SwapClass(m_menuList[0].firstClassType);
            (m_menuList[0].GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj).SetReadyVisibleHack(true);
        }

        /// <summary>
        /// Refreshes the profile text on all four subscreens, for example after a profile changes.
        /// </summary>
        public void UpdateAllProfiles()
        {
            foreach (MenuSubscreen menu in m_menuList)
                menu.UpdateProfileText();
        }

        /// <summary>
        /// Per-frame logic. It rebinds prompts, then updates the bottom-bar flags from the ready
        /// count, then handles the single-player lock and the start condition, and finally updates
        /// the active subscreens.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            // Each prompt is bound to the first local active player, so its button icons follow
            // that player's device.
            foreach (PlayerActionTextObj text in new PlayerActionTextObj[] { m_navigateText, m_confirmText, m_backText, m_deleteText, m_inviteFriend })
            {
                bool foundPlayer = false;
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; ++i)
                {
                    if (Game.PlayerManager.activePlayerArray[i].IsLocal())
                    {
                        text.player = Game.PlayerManager.activePlayerArray[i];
                        foundPlayer = true;
                        break;
                    }
                }

                // With no local active player, prompts fall back to the first slot of the full
                // player array.
                if (!foundPlayer)
                    text.player = Game.PlayerManager.playerArray[0]; //Default to first inactive player

                // A null Text is replaced with an empty string.
                text.Text = (text.Text == null) ? "" : text.Text;
            }


            //Updated every frame in case the host changed
            if (m_navigateText.player != null && !m_navigateText.player.inputMap.useKeyboard)
            {
                m_navigateText.Text = "[" + PlayerAction.Left + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText).ToUpper();
            }
            else
            {
                m_navigateText.Text = "[ArrowKey_All] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText).ToUpper(); ;
            }

            // Read once before the branching below. The single-player branch may set it to zero
            // for the rest of this frame.
            byte ready = playerReadyCount;
            int activePlayers = Game.PlayerManager.numActivePlayers; ;
            if (!BlitNet.Online)
            {
                // Offline with exactly one active and ready player, the single-player prompt is
                // shown once. Its flag is cleared as soon as that combination stops holding.
                if (ready == 1 && !singlePlayerGame && !m_displaySinglePlayerText && Game.PlayerManager.numActivePlayers == 1)
                {
                    DisplaySinglePlayerText();
                }
                else if (!(ready == 1 && !singlePlayerGame && Game.PlayerManager.numActivePlayers == 1))
                {
                    if (m_displaySinglePlayerText)
                        m_displaySinglePlayerText = false;
                }

                // The pick-teammate prompt follows choosingSecondCharacter, so its text is set on
                // the change and cleared when the selection is cancelled.
                if (choosingSecondCharacter && !m_displayChooseSecondPlayerText)
                    DisplayChooseSecondPlayerText();
                else if (!choosingSecondCharacter && m_displayChooseSecondPlayerText)
                    m_displayChooseSecondPlayerText = false;

                // In single player, once the first character is confirmed, the host subscreen
                // moves on to the second pick.
                if (ready == 1 && singlePlayerGame && !choosingSecondCharacter)
                {
                    SelectSecondPlayer(true);
                    // Zeroing the local count stops the start check below from firing on the same
                    // frame that the second pick begins.
                    ready = 0; //Reset count
                }
            }
            else
            {
                // Online, the ready prompt appears only when remote players exist and every active
                // player is ready. The start itself waits for the master's confirm in HandleInput.
                if (Game.PlayerManager.numRemotePlayers > 0 &&
                    ready == activePlayers)
                {
                    DisplayOnlineGameReadyText();
                }
                else
                {
                    m_displayOnlineGameReadyText = false;
                }
            }




            // Single player locks subscreens 1 to 3 and leaves the game on the host's second
            // confirm. Otherwise those screens are unlocked and local co-op starts when everyone
            // is ready.
            if (singlePlayerGame)
            {
                if (!m_screensLocked)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_screen_lock", null);
                    m_screensLocked = true;

                    //Lock other screens
                    Tween.RunFunction(0f, m_menuList[1], "LockScreen", true);
                    // The locks are staggered by 0.1 seconds across subscreens 1, 2 and 3 and
                    // invoked by name through the tween system.
                    Tween.RunFunction(0.1f, m_menuList[2], "LockScreen", true);
                    Tween.RunFunction(0.2f, m_menuList[3], "LockScreen", true);
                }

                // Only reached while the second character is being picked, since ready was zeroed
                // on the frame that pick began. Once menu 0 is ready again, both characters are
                // chosen.
                if (choosingSecondCharacter && ready >= 1)      //One character is ready to go + the second one is ready
                    LoadNextScreen();
            }
            else
            {
                // The unlock sound and tweens run only when leaving a locked state, not on every
                // frame of co-op.
                if (m_screensLocked)
                {
                    m_screensLocked = false;
                    GameController.soundManager.PlayEvent("event:/SFX/Front End/Character Select/sfx_fe_char_screen_unlock", null);

                    //UnLock other screens
                    Tween.RunFunction(0f, m_menuList[1], "UnlockScreen", true);
                    Tween.RunFunction(0.1f, m_menuList[2], "UnlockScreen", true);
                    Tween.RunFunction(0.2f, m_menuList[3], "UnlockScreen", true);
                }

                // Local co-op starts only offline, with at least two ready players, all active
                // players ready and the host subscreen ready. For example, 2 ready of 2 active
                // starts, while 1 of 1 instead shows the single-player prompt.
                if (ready >= activePlayers && ready > 1 &&
                    activePlayers != 0 && !BlitNet.Online &&
                    m_menuList[0].ready) //activePlayers can == 0 in online play
                {
                    LoadNextScreen();
                }
            }


            // Subscreens update after this screen has decided on start and lock, so a
            // LoadNextScreen call still lets them run this frame.
            foreach (MenuSubscreen menu in m_menuList)
            {
                if (menu.Active)
                    menu.Update(elapsedSeconds);
            }

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Switches on the single-player prompt, binding its button icons to the host controller's
        /// player.
        /// </summary>
        private void DisplaySinglePlayerText()
        {
            m_displaySinglePlayerText = true;
            m_singlePlayerText.player = Game.PlayerManager.GetPlayerAtControllerIndex(this.hostControllerIndex);
            m_singlePlayerText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_CONFIRM_SINGLE", m_singlePlayerText);
        }

        /// <summary>
        /// Changes the shared bar text to the pick-teammate message and leaves the bound player as
        /// it was.
        /// </summary>
        private void DisplayChooseSecondPlayerText()
        {
            m_displayChooseSecondPlayerText = true;
            m_singlePlayerText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_PICK_TEAMMATE", m_singlePlayerText);
        }

        /// <summary>
        /// Unlocks all six profile slots. OnEnter relocks the ones active players hold.
        /// </summary>
        public void ResetProfileLocks()
        {
            for (int i = 0; i < m_profilesLocked.Length; ++i)
            {
                m_profilesLocked[i] = false;
            }
        }

        /// <summary>
        /// Leaves the loadout for play. It prepares input icons for each active player, starts a
        /// recording when one is needed, notifies the network master, then either loads a story
        /// cutscene or Camp, or, when opened inside a game, refreshes the camp and removes itself.
        /// </summary>
        public void LoadNextScreen()
        {
            var PM = Game.PlayerManager;
            var len = PM.activePlayerArray_count;
            for (int i = 0; i < len; ++i)
            {
                var p = PM.activePlayerArray[i];
                p.InitializeInputIcons();
            }

            //Start recording if necessary (online)
            if (cs.Blit.Log.released == false && Recording.global == null)
            {
                // A recording is created only when none exists yet and the logging build flag is
                // not released, sized to the active player count.
                Recording.Make(Net.pm.activePlayerArray_count);
            }

            Net.Master.LoadoutStart(m_onTitleScreen, this.Game.ScreenManager.arenaScreen);

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            // Starting from the title or playing online loads a new screen. Otherwise this screen
            // sits over a running camp and simply closes.
            if (m_onTitleScreen || BlitNet.Online)
            {
                if (m_onTitleScreen && hostPlayer != null)
                {
                    // Hosts who have not finished the game intro see it first. After that, the
                    // acts are checked from latest to earliest, and the first act whose seen flag
                    // is set, or whose gating stage is at or above COMPLETE_4_STAR, is loaded and
                    // marked seen. For example, with no flags set and only Level_W01_02 at four
                    // stars, Cutscene_Act1 plays and act1Seen becomes true, so that act qualifies
                    // by its flag next time.
                    if (!hostPlayer.newGameIntroComplete)
                    {
                        //Start game intro cutscene
                        Game.ScreenManager.LoadScreen("Cutscene_W01_GameIntro_01", hostControllerIndex);
                        GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_start", null);
                    }
                    else if (hostPlayer.act9Seen)
                    {
                        hostPlayer.act9Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act9", hostControllerIndex);
                    }
                    else if (hostPlayer.act8Seen || hostPlayer.GetStageState("Level_W05_TitanBoss_01") >= StageEV.COMPLETE_4_STAR)
                    {
                        hostPlayer.act8Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act8", hostControllerIndex);
                    }
                    else if (hostPlayer.act7Seen)
                    {
                        hostPlayer.act7Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act7", hostControllerIndex);
                    }
                    else if (hostPlayer.act6Seen || hostPlayer.GetStageState("Level_W03_TitanBoss_01") >= StageEV.COMPLETE_4_STAR)
                    {
                        hostPlayer.act6Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act6", hostControllerIndex);
                    }
                    else if (hostPlayer.act5Seen || hostPlayer.GetStageState("Level_W03_01") >= StageEV.COMPLETE_4_STAR)
                    {
                        hostPlayer.act5Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act5", hostControllerIndex);
                    }
                    else if (hostPlayer.act4Seen || hostPlayer.GetStageState("Level_W04_KeyGate_01") >= StageEV.COMPLETE_4_STAR)
                    {
                        hostPlayer.act4Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act4", hostControllerIndex);
                    }
                    else if (hostPlayer.act3Seen || hostPlayer.GetStageState("Level_W02_Interlude_02") >= StageEV.COMPLETE_4_STAR)
                    {
                        hostPlayer.act3Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act3", hostControllerIndex);
                    }
                    else if (hostPlayer.act2Seen || hostPlayer.GetStageState("Cutscene_W02_LocationIntel_01") >= StageEV.COMPLETE_4_STAR)
                    {
                        hostPlayer.act2Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act2", hostControllerIndex);
                    }
                    else if (hostPlayer.act1Seen || hostPlayer.GetStageState("Level_W01_02") >= StageEV.COMPLETE_4_STAR)
                    {
                        hostPlayer.act1Seen = true;
                        Game.ScreenManager.LoadScreen("Cutscene_Act1", hostControllerIndex);
                    }
                    else
                        Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
                }
                else
                    Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
            }
            else
            {
                //Refresh everything
                Camp_Base camp = this.Game.ScreenManager.arenaScreen as Camp_Base;
                // The in-game arena is refreshed only when it is a camp. Player icons, campfire
                // and input icons are rebuilt to reflect the new loadout.
                if (camp != null)
                {
                    camp.RefreshAllPlayerIcons();
                    camp.RefreshCampfire();
                    camp.RefreshInputIcons();
                }

                // Closing this overlay returns control to the screen underneath.
                Game.ScreenManager.RemoveScreen(this);
            }
        }

        /// <summary>
        /// Undoes the per-visit setup from OnEnter. Paused music resumes, the stinger stops, the
        /// subscreens stop updating and the backdrop fades out.
        /// </summary>
        public override void OnExit()
        {
            Console.WriteLine("LoadoutScreen onExit()");

            // Title-entry visits stopped the music instead of pausing it, so there is nothing to
            // resume in that case.
            if (!onTitleScreen)
            {
                GameController.soundManager.ResumeAllMusic(); // Only if song was paused in the first place
            }

            GameController.soundManager.StopEvent(this.m_songStinger, STOP_MODE.ALLOWFADEOUT);

            // Inactive subscreens are skipped by Update and HandleInput.
            foreach (MenuSubscreen menu in m_menuList)
                menu.Active = false;

            Tween.To(this, 0.25f, Tween.EaseNone, "fadeOpacity", 0);
            base.OnExit();
        }

        /// <summary>
        /// Draws in layers within one camera batch. The order is the faded backdrop, the
        /// subscreens, the banner, the host badge, the prompts, the message bars, the leave dialog,
        /// base content and finally the cursor, so each later layer sits on top.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp);

            //Adds a background colour to cover non-text stuff;
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * fadeOpacity);

            // Subscreens are drawn whether or not they are active, so locked or finished panels
            // stay visible.
            foreach (MenuSubscreen menu in m_menuList)
                menu.Draw(Camera, elapsedSeconds);

            //Draw top banner
            m_topBannerPipes.Draw(Camera, elapsedSeconds);
            m_topBannerPlate.Draw(Camera, elapsedSeconds);
            m_topBannerNamePlate.Draw(Camera, elapsedSeconds);
            m_topBannerText.Draw(Camera, elapsedSeconds);

            //Draw host icon
            m_hostBG.Draw(Camera, elapsedSeconds);
            m_hostBGText.Draw(Camera, elapsedSeconds);

            // The whole input prompt row, bar included, can be hidden through
            // TrailerEV.hideInputIcons.
            if (!TrailerEV.hideInputIcons)
            {
                m_inputBar.Draw(Camera, elapsedSeconds);
                m_navigateText.Draw(Camera, elapsedSeconds);
                m_confirmText.Draw(Camera, elapsedSeconds);
                m_backText.Draw(Camera, elapsedSeconds);
                m_deleteText.Draw(Camera, elapsedSeconds);

                // The invite prompt needs online play to be both enabled globally and currently
                // active.
                if (GlobalEV.ENABLE_ONLINE && BlitNet.Online)
                {
                    m_inviteFriend.Draw(Camera, elapsedSeconds);
                }
            }

            // One shared bar carries all four messages, so only the text most recently set by a
            // Display method is shown.
            if ((m_displaySinglePlayerText || m_displayChooseSecondPlayerText || m_displayOnlineGameReadyText || m_displayOnlineGameOverText))
            {
                Camera.Draw(GameController.GenericTexture, m_singlePlayerBar.ToRectangle(), Color.Black * 0.70f);
                m_singlePlayerText.Draw(Camera, elapsedSeconds);
            }

            // The waiting-online bar shows only after NetHandlerInit has run, with no host
            // controller assigned and no active players yet.
            if (m_networkText != null && this.hostControllerIndex == -1 && Game.PlayerManager.activePlayerArray_count == 0)
            {
                Camera.Draw(GameController.GenericTexture, m_networkBar.ToRectangle(), Color.Black * 0.70f);
                m_networkText.Draw(Camera, elapsedSeconds);
            }

            // The leave dialog is drawn last among this screen's own objects so it covers
            // everything else.
            if (m_leaveOnline != null)
            {
                m_leaveOnline.Draw(Camera, elapsedSeconds);
            }

            base.Draw(elapsedSeconds);
            DrawCursor(elapsedSeconds);

            Camera.End();
        }

        /// <summary>
        /// Rebuilds text after a language change. The name plate is re-fitted to the new banner
        /// width, the subscreens refresh, the prompt labels are rebuilt in upper case and the host
        /// badge font size is reloaded.
        /// </summary>
        public override void RefreshTextObjs()
        {
            // Same fitting as in OnEnter: ScaleX goes back to 1 before measuring, and then the
            // plate becomes the text width plus 50.
            m_topBannerNamePlate.ScaleX = 1f;
            m_topBannerNamePlate.ScaleX = (m_topBannerText.AbsBounds.Width + 50f) / m_topBannerNamePlate.Bounds.Width;

            foreach (MenuSubscreen menu in m_menuList)
                menu.RefreshTextObjs();

            //Left stick
            m_navigateText.Text = "[" + PlayerAction.Left + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_NAVIGATE", m_navigateText).ToUpper(); ;

            //Enter
            PlayerAction confirmInputType = PlayerAction.Menu_Confirm;
            m_confirmText.Text = "[" + confirmInputType + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_CONFIRM", m_confirmText).ToUpper();

            PlayerAction backInputType = PlayerAction.Menu_Cancel;
            m_backText.Text = "[" + backInputType + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_BACK", m_backText).ToUpper();

            PlayerAction deleteInputType = PlayerAction.Menu_Delete;
            m_deleteText.Text = "[" + deleteInputType + "] " + LocaleBuilder.getString("LOC_ID_MENUSCREEN_DELETE", m_deleteText).ToUpper();

            m_hostBGText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_NETWORK_HOST_FONT_SIZE");

            base.RefreshTextObjs();
        }

        public override void Dispose()
        {
        }

        #region network (local only)

        /// <summary>
        /// Called by name 10 seconds after NetHandlerInit. If this screen is still present and the
        /// host subscreen never got past Join, the client goes back to the title.
        /// </summary>
        public void ConnectedOrQuit()
        {
            if (Net.HasScreen<LoadoutScreen>() &&
                GetMenuSubscreen(0).currentMenuType == MenuType.Join)
            {
                Net.sm.LoadScreen(ScreenType.Title, "");
            }
        }

        /// <summary>
        /// Sets up the online waiting state. It schedules the timeout check and builds the waiting
        /// bar and text that Draw shows until players appear.
        /// </summary>
        protected override void NetHandlerInit()
        {
            //Avert the black screen softlocks (when the host is on the loadout screen but hasn't sent data yet);
            Tween.RunFunction(10, this, "ConnectedOrQuit");

            // Sits at y 400, a little lower than the 390 used by the single-player bar.
            m_networkBar = new CDGRect(0f, 400f, 960f, 70f);

            m_networkText = new PlayerActionTextObj("RobotoBold20Squeezed");
            m_networkText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_WAITING_ONLINE", m_networkText);
            m_networkText.Position = m_networkBar.Center;
            m_networkText.FontSize = 12;
            m_networkText.TextAlign = TextAlign.Center;
            m_networkText.WidthAnchorAlign = WidthAlign.Center;
            m_networkText.HeightAnchorAlign = HeightAlign.Center;
            m_networkText.forceDraw = true;

            // The single-player prompt has no place in an online session, so it is cleared here.
            m_displaySinglePlayerText = false;
        }

        /// <summary>
        /// Runs each network step for every local active player. It handles invite presses and
        /// sends a message that starts with the constant 43, followed by player index, menu type,
        /// character-select class, ready flag and keyboard flag.
        /// </summary>
        protected override void NetUpdaterStep(float elapsedSeconds)
        {
            // Comparing with the previous step's peer count detects joins and leaves without any
            // separate event.
            int lobbySize = BlitNet.Lobby.getNumPeers();
            bool changeDetected = lobbySize != oldLobbySize;
            oldLobbySize = lobbySize;

            var PM = Game.PlayerManager;
            var len = PM.activePlayerArray_count;
            for (int i = 0; i < len; ++i)
            {
                PlayerObj p = PM.activePlayerArray[i];
                if (p.IsLocal())
                {
                    // A local invite press opens a lobby invite for that player index.
                    if (p.inputMap.JustPressed(PlayerAction.Menu_Invite, BrawlerMap.Locking.LOCK_USE))
                    {
                        BlitNet.Lobby.Invite(p.playerIndex);
                    }

                    // Subscreen index equals player index, which holds for players 0 to 3.
                    MenuSubscreen selectedMenu = GetMenuSubscreen(p.playerIndex);
                    // The class is always read from the character select object, even when the
                    // player is on another menu, so the sent class byte is the selector's current
                    // value.
                    ClassType nextClassType = (selectedMenu.GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj).classTypeSelector;
                    // Profile menus are never mirrored to peers, and HandleLoadoutStateMessage
                    // shows them as NetworkJoin.
                    bool localOnlyMenu = selectedMenu.currentMenuType == MenuType.SelectProfile || selectedMenu.currentMenuType == MenuType.CreateProfile;

                    // A full save plus an ordered message is sent while on character select when
                    // the lobby size has just changed, or on the first step after leaving a
                    // profile menu. Every other step sends the same fields on the sequential
                    // channel.
                    if (selectedMenu.currentMenuObj is CharacterSelectMenuObj && (changeDetected || (profileIndex[p.playerIndex] && !localOnlyMenu)))
                    {
                        //Fully sync player information
                        NetSave.Send(p);
                        // The full sync sends the player's save data first, then the state fields
                        // on the ordered channel.
                        BlitNet.Ordered.Make().
                            Put((byte)43).Put((sbyte)p.playerIndex).
                            Put((byte)selectedMenu.currentMenuType).
                            Put((byte)nextClassType).
                            Put(selectedMenu.ready).
                            Put(p.useKeyboard).Send();
                    }
                    else
                    {
                        // Routine state goes out every step, so a message the receiver skips is
                        // followed by a newer one on the next step.
                        BlitNet.Sequential.Make().
                            Put((byte)43).Put((sbyte)p.playerIndex).
                            Put((byte)selectedMenu.currentMenuType).
                            Put((byte)nextClassType).
                            Put(selectedMenu.ready).
                            Put(p.useKeyboard).Send();
                    }
                    // Remembers whether this step was on a profile menu, so the full sync above
                    // fires exactly once when the player returns to character select.
                    profileIndex[p.playerIndex] = localOnlyMenu;
                }
            }
        }

        /// <summary>
        /// Activates a remote player slot ahead of its first profile data, linking the new player
        /// to its subscreen in the not-ready state.
        /// </summary>
        public void PremptiveJoinPlayer(int playerIndex, sbyte controllerIndex = -1)
        {
            PlayerObj newPlayer = Game.PlayerManager.ActivatePlayer(controllerIndex, playerIndex); //on join
            MenuSubscreen joinMenu = GetMenuSubscreen(playerIndex);
            joinMenu.ready = false;
            joinMenu.selectedPlayer = newPlayer;
            joinMenu.selectedProfile = newPlayer.profileIndex;
            // Controller index 0 is treated as the keyboard. The default of -1 gives a gamepad
            // player.
            newPlayer.useKeyboard = controllerIndex == 0;
            newPlayer.justJoinedGame = false;
            // The player becomes host only when the given controller matches this screen's host
            // controller index.
            newPlayer.isHost = controllerIndex == hostControllerIndex;
        }

        /// <summary>
        /// Applies a remote player's loadout state to their subscreen. The parameters line up with
        /// the fields NetUpdaterStep writes after its tag byte. A change of menu type drives the
        /// Join, NetworkJoin and CharacterSelect transitions, while an unchanged CharacterSelect
        /// menu only syncs class and ready state.
        /// </summary>
        public void HandleLoadoutStateMessage(int playerIndex, MenuType nextMenuType, ClassType nextClassType, bool ready, bool useKeyboard)
        {
            PlayerObj player = Game.PlayerManager.GetPlayerAtPlayerIndex(playerIndex);
            MenuSubscreen selectedMenu = GetMenuSubscreen(playerIndex);
            MenuType currentMenuType = selectedMenu.currentMenuType;
            // Input icons are rebuilt when the keyboard flag changes, or when icons were never
            // built and the player is entering or leaving Ready.
            if ((player.useKeyboard != useKeyboard) || (!player.iconsInitialized && (nextMenuType == MenuType.Ready || currentMenuType == MenuType.Ready)))
            {
                player.useKeyboard = useKeyboard;                
                player.InitializeInputIcons();
            }
            CharacterSelectMenuObj selectedCharMenu = selectedMenu.currentMenuObj as CharacterSelectMenuObj;

            // A change of menu is acted on only for the moves handled below. Any other combination
            // is ignored until a later message.
            if (currentMenuType != nextMenuType)
            {
                // A message that arrives while the current menu is still animating is dropped. The
                // sender repeats its state every step, so a later message applies it.
                if (selectedMenu.currentMenuObj.transitioning) return;
                // Join is left only once the peer for this player index exists, and the player is
                // activated on first contact if needed.
                if (currentMenuType == MenuType.Join)
                {
                    if (uP2P.peer((ulong)player.playerIndex) == 0) //not initilized player yet (still on join screen)
                        return;
                    if (player.active == false)
                    {
                        PremptiveJoinPlayer(playerIndex); //on join
                    }
                    // Remote profile menus appear locally as NetworkJoin, the same way the sender
                    // treats them as local-only.
                    if (nextMenuType == MenuType.SelectProfile || nextMenuType == MenuType.CreateProfile) nextMenuType = MenuType.NetworkJoin;
                    if (nextMenuType == MenuType.NetworkJoin)
                    {
                        selectedMenu.SwapMenuObjs(MenuType.NetworkJoin);
                        selectedMenu.currentMenuObj.OnEnter();
                        selectedMenu.currentMenuObj.OnEnterTransition();
                    }
                    else if (nextMenuType == MenuType.CharacterSelect) {
                        selectedMenu.SwapMenuObjs(MenuType.CharacterSelect);
                        (selectedMenu.currentMenuObj as CharacterSelectMenuObj).ResetPositions();
                        selectedMenu.currentMenuObj.OnEnter();
                        selectedMenu.currentMenuObj.OnEnterTransition();
                        (selectedMenu.currentMenuObj as CharacterSelectMenuObj).SwapClass(nextClassType);
                        // The first class is taken from the selector after SwapClass, so it
                        // matches the class just applied.
                        if (ready)
                        {
                            selectedMenu.selectedPlayer.firstSwappableClassType = (selectedMenu.currentMenuObj as CharacterSelectMenuObj).classTypeSelector;
                            selectedMenu.ready = true;
                            selectedMenu.currentMenuObj.OnExit();
                            (selectedMenu.currentMenuObj as CharacterSelectMenuObj).ReadyInTransition();
                        }
                    }
                }
                else if (currentMenuType == MenuType.NetworkJoin)
                {
                    // Rather than swapping directly, this hands the target to the NetworkJoin
                    // object through menuToLoad and starts its exit transition. The class and
                    // ready state are applied to the character menu object ahead of time.
                    if (nextMenuType == MenuType.CharacterSelect)
                    {
                        selectedMenu.ResetMenuObj(MenuType.CharacterSelect);
                        (selectedMenu.GetMenuObj(MenuType.NetworkJoin) as NetworkJoinMenuObj).menuToLoad = MenuType.CharacterSelect;
                        (selectedMenu.GetMenuObj(MenuType.NetworkJoin) as NetworkJoinMenuObj).OnExitTransition();
                        (selectedMenu.GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj).SwapClass(nextClassType);
                        if (ready)
                        {
                            selectedMenu.selectedPlayer.firstSwappableClassType = (selectedMenu.GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj).classTypeSelector;
                            selectedMenu.ready = true;
                            (selectedMenu.GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj).OnExit();
                            (selectedMenu.GetMenuObj(MenuType.CharacterSelect) as CharacterSelectMenuObj).ReadyInTransition();
                        }
                    }
                }
                else if (currentMenuType == MenuType.CharacterSelect)
                {
                    // Going from character select back to a profile menu clears ready and shows
                    // NetworkJoin again.
                    if (nextMenuType == MenuType.CreateProfile || nextMenuType == MenuType.SelectProfile)
                    {
                        if (selectedMenu.ready)
                        {
                            // A remote player who leaves character select is expected to have sent
                            // ready as false.
                            CDGDebug.Assert(ready == false, "Ready should be false!");
                            //Redundant, done earlier in update, but just in case
                            selectedMenu.ready = false;
                            selectedCharMenu.ReadyOutTransition();
                        }

                        selectedMenu.SwapMenuObjs(MenuType.NetworkJoin);
                        selectedMenu.GetMenuObj(MenuType.NetworkJoin).OnEnter();
                        selectedMenu.GetMenuObj(MenuType.NetworkJoin).OnEnterTransition();
                    }
                }
            }
            else if (currentMenuType == MenuType.CharacterSelect)
            {
                // Remote unready: the local ready flag is cleared and the ready-out animation
                // plays.
                if (selectedMenu.ready && !ready)
                {
                    selectedMenu.ready = false;
                    selectedCharMenu.ReadyOutTransition();
                }
                // A different remote class is animated as a slide from the old class to the new
                // one.
                if (selectedCharMenu.classTypeSelector != nextClassType)
                {
                    ClassType oldClass = selectedCharMenu.classTypeSelector;
                    selectedCharMenu.classTypeSelector = nextClassType;
                    // The numeric difference between the old and new class picks the slide
                    // direction. A difference of 1, or -3 when going from the first value to the
                    // one three steps later, counts as moving left, treating the selector as
                    // wrapping around.
                    int roundSteps = oldClass - nextClassType;
                    bool switchLeft = roundSteps == 1 || roundSteps == -3;
                    selectedCharMenu.ResetPositions();
                    selectedCharMenu.CloneObjects(oldClass);
                    selectedCharMenu.SwapClass(nextClassType);
                    selectedCharMenu.SwapClassTransition(switchLeft);
                }
                // A ready message commits the class when the subscreen is not yet ready or the
                // player's class object is inactive. The ready-in animation plays only when the
                // subscreen was not ready before.
                if (!selectedMenu.ready || !selectedMenu.selectedPlayer.currentPlayerClass.Active)
                {
                    if (ready)
                    {
                        selectedMenu.selectedPlayer.firstSwappableClassType = selectedCharMenu.classTypeSelector;
                        selectedCharMenu.OnExit();
                        if (!selectedMenu.ready)
                        {
                            selectedCharMenu.ReadyInTransition();
                            selectedMenu.ready = true;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Shows the online ready prompt. The master and clients get different texts, and only the
        /// master's confirm starts the game in HandleInput.
        /// </summary>
        private void DisplayOnlineGameReadyText()
        {
            m_displayOnlineGameReadyText = true;
            m_singlePlayerText.player = Game.PlayerManager.GetPlayerAtControllerIndex(this.hostControllerIndex);
            if (BlitNet.Lobby.IsMaster)
            {
                m_singlePlayerText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_CONFIRM_ONLINE_MASTER", m_singlePlayerText);
            }
            else
            {
                m_singlePlayerText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_CONFIRM_ONLINE_CLIENT", m_singlePlayerText);
            }
        }

        /// <summary>
        /// Opens a yes/no dialog asking to leave online play. Yes runs the optional callback and
        /// goes to the title, and No closes the dialog. While the dialog exists, HandleInput and
        /// Draw give it priority.
        /// </summary>
        public void LeaveOnlineAsk(Action yes = null)
        {
            m_leaveOnline = new OptionsDialogObj(this.Game);
            // LoadContent is an iterator, so it is enumerated to the end here to finish loading at
            // once instead of spreading it over frames.
            foreach (var x in m_leaveOnline.LoadContent())
            {
                //just load it
            }
            m_leaveOnline.SetDialogText("LOC_ID_NETWORK_LEAVE_GAME_CONFIRM");
            // On yes, the optional callback runs first, then the dialog is cleared before the
            // title screen loads.
            m_leaveOnline.SetConfirm("LOC_ID_GENERAL_YES", () =>
            {
                if (yes != null) yes();
                Net.im.Update(0.1f);
                m_leaveOnline = null;
                Net.sm.LoadScreen(ScreenType.Title);
            });
            // Clearing m_leaveOnline hands input back to the subscreens on the next HandleInput.
            m_leaveOnline.SetCancel("LOC_ID_GENERAL_NO", () =>
            {
                Net.im.Update(0.1f);
                m_leaveOnline = null;
            });
            // Centered horizontally at 480 and drawn even when off-camera rules would skip it.
            m_leaveOnline.Position = new Vector2(480f, 240f);
            m_leaveOnline.forceDraw = true;
        }

        /// <summary>
        /// Sets the game-over flag and a fixed message whose button icon is bound to the host
        /// controller's player. While the flag is set, a non-master client's confirm in HandleInput
        /// returns to the title.
        /// </summary>
        private void DisplayOnlineGameOverText()
        {
            m_displayOnlineGameOverText = true;
            m_singlePlayerText.player = Game.PlayerManager.GetPlayerAtControllerIndex(this.hostControllerIndex);
            m_singlePlayerText.Text = "Online game has disconnected, press [" + PlayerAction.Menu_Confirm + "] to exit";
        }
    }
}
