#if NETFX_CORE
using ApplicationView = Windows.UI.ViewManagement.ApplicationView;
using Windows.Xbox.System;
#else
#endif
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics;
using JalmeVik;

using FMOD;
using Tweener;

namespace Brawler2D
{
    public class OptionsXBOScreen : BrawlerScreen
    {
        public static readonly Color TextColour = new Color(255, 240, 204);
        public static readonly Color TextSelectedColour = new Color(255, 105, 52);
        public static readonly Color SuboptionTextColour = new Color(51, 51, 51);
        public static readonly Color SuboptionTextColour2 = new Color(177, 159, 134);
        private ControllerDisconnectedXBODialogObj m_ControllerDialog = null;

        private bool m_wasExitCorrect = false;

        private FMOD.Studio.EventInstance m_lowerVolSnapshot;

        private float m_storedPitch = 1;

        private bool m_dialogueScreenBehind = false;
        private bool m_optionsScreenBehind = false;

        private bool m_displayControllerDialog = false;
        private bool m_displayUserDialog = false;
        private bool m_dialogJustDisplayed = false;

        private OptionsDialogObj m_UserDialog = null;

        public OptionsXBOScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.OptionsXBO;
            m_displayControllingPlayer = false;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_ControllerDialog = new ControllerDisconnectedXBODialogObj();
            foreach (object item in m_ControllerDialog.LoadContent()) { yield return null; }
            m_ControllerDialog.SetConfirm(ControllerCheck);
            m_ControllerDialog.SetCancel(ControllerReturn);
            m_ControllerDialog.Position = new Vector2(480, 240);
            m_ControllerDialog.forceDraw = true;

            m_UserDialog = new OptionsDialogObj(Game);
            foreach (object item in m_UserDialog.LoadContent()) { yield return null; }
            m_UserDialog.SetDialogTextWithParam("LOC_ID_XBO_USER_CHANGED", "----");

            m_UserDialog.SetConfirm("LOC_ID_XBO_USER_CHANGED_OK", OkLogInCallback);
            m_UserDialog.SetCancel("LOC_ID_XBO_USER_CHANGED_CANCEL", CancelLogInCallback);
            m_UserDialog.Position = new Vector2(480, 240);
            m_UserDialog.forceDraw = true;

            foreach (object obj in base.LoadContent())
                yield return null;
        }


        public override void Initialize()
        {
            base.Initialize();
        }


        private void CancelLogInCallback()
        {
            m_wasExitCorrect = true;

            GameController.soundManager.globalPitch = 1;
            Game.ScreenManager.RemoveScreen(this);
            Game.ScreenManager.LoadScreen(ScreenType.Engagement, "", 0);
        }

        private void SignInComplete(Microsoft.Xna.Framework.PlayerIndex player, bool result)
        {
            if (result && Brawler2D.Net.HasScreen<TitleScreen>() && !Brawler2D.Net.HasScreen<LoadoutScreen>() && !Brawler2D.Net.HasScreen<XBOOnlineInitScreen>())
            {
                BlitNet.Reset();
            }

            Game.ScreenManager.disableControllerCheck = false;
            Game.ScreenManager.disableSignedInCheck = false;
        }

        private void OkLogInCallback()
        {
            m_wasExitCorrect = true;
            GameController.soundManager.globalPitch = m_storedPitch;
            Game.ScreenManager.RemoveScreen(this);

            if (!BlitNet.Online)
            {
                Screen[] screens = Game.ScreenManager.GetScreens();
                if (m_dialogueScreenBehind)
                {
                    DialogueScreen ds = Game.ScreenManager.GetScreenFromType(ScreenType.Dialogue, false) as DialogueScreen;
                    if (ds != null)
                    {
                        ds.UnpauseScreen();
                    }

                }
                else if (!m_optionsScreenBehind)
                {
                    foreach (Screen s in screens)
                        if (s != this)
                            s.UnpauseScreen();
                    GameController.soundManager.ResumeAllSFX();
                    Tweener.Tween.ResumeAll();
                }
            }

            Game.ScreenManager.disableControllerCheck = false;
            Game.ScreenManager.disableSignedInCheck = false;
        }

        private void ControllerCheck()
        {
            m_wasExitCorrect = true;
            GameController.soundManager.globalPitch = m_storedPitch;
            Game.ScreenManager.RemoveScreen(this);

            if (!BlitNet.Online)
            {
                Screen[] screens = Game.ScreenManager.GetScreens();
                if (m_dialogueScreenBehind)
                {
                    DialogueScreen ds = Game.ScreenManager.GetScreenFromType(ScreenType.Dialogue, false) as DialogueScreen;
                    if (ds != null)
                    {
                        ds.UnpauseScreen();
                    }
                    
                }
                else if (!m_optionsScreenBehind)
                {
                    foreach (Screen s in screens)
                        if (s != this)
                            s.UnpauseScreen();
                    GameController.soundManager.ResumeAllSFX();
                    Tweener.Tween.ResumeAll();
                }
            }

            Game.ScreenManager.disableControllerCheck = false;
            Game.ScreenManager.disableSignedInCheck = false;
        }

        private void ControllerReturn() 
        { 
            m_wasExitCorrect = true;
            GameController.soundManager.globalPitch = 1;
            Game.ScreenManager.RemoveScreen(this);

            Game.ScreenManager.disableControllerCheck = false;
            Game.ScreenManager.disableSignedInCheck = false;


            Game.ScreenManager.LoadScreen(ScreenType.Title, "", 0);
        }

        public override void OnEnter()
        {
            m_wasExitCorrect = false;

            Screen[] screens = Game.ScreenManager.GetScreens();
            BrawlerScreen previousScreen = screens[screens.Length - 2] as BrawlerScreen;
            ScreenType screen = previousScreen.screenType;
            if (screen == ScreenType.Dialogue &&
                screens[screens.Length - 3] is CutsceneScreen)
                screen = ScreenType.Cutscene;

            //Make sure to do the right thing with dialogue boxes:
            m_dialogueScreenBehind = previousScreen.screenType == ScreenType.Dialogue;
            m_optionsScreenBehind = previousScreen.screenType == ScreenType.Options;

            if (!BlitNet.Online)
            {
                if (m_dialogueScreenBehind)
                {
                    previousScreen.PauseScreen();
                }
                else if (!m_optionsScreenBehind)
                {
                    foreach (Screen s in screens)
                        if (s != this)
                            s.PauseScreen();
                    Tweener.Tween.PauseAll();

                    m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/cutscene", false); // snapshot to lower music of cutscene
                }


                m_storedPitch = GameController.soundManager.globalPitch;
                GameController.soundManager.PauseAllSFX();
                GameController.soundManager.globalPitch = 1;
            } 

            if (Game.ScreenManager.displayXBOControllerDialog)
            {
                m_displayControllerDialog = true;
            }
            else
            {
                m_displayUserDialog = true;
            }

            if (m_displayControllerDialog)
            {
                m_ControllerDialog.controller = hostControllerIndex;
                PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
                if (player == null)
                {
                    m_ControllerDialog.SetDialogTextWithParam("LOC_ID_XBO_CONTROLLER_DISCONNECTED_SECONDARY", "0");
                }
                else
                {
                    m_ControllerDialog.SetDialogTextWithParam("LOC_ID_XBO_CONTROLLER_DISCONNECTED_SECONDARY", (player.playerIndex + 1).ToString());
                }
                m_ControllerDialog.Display();
            }
            else
            {
                displayCursor = false;
                PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
                if (player == null || player.useKeyboard)
                {
                    this.displayCursor = true;
                }

                if (m_displayUserDialog)
                    m_UserDialog.Display();
            }
            
            
            base.OnEnter();
        }

        public override void HandleInput()
        {
            BrawlerMap inputMap = null;
            PlayerObj mainPlayer = Net.pm.getMainPlayerOrHost;
            if (mainPlayer == null)
            {
                inputMap = Game.InputMap;
            }
            else
            {
                PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
                inputMap = player != null ? player.inputMap : Game.InputMap;
            }

            if (m_displayControllerDialog)
            {
                if (!m_dialogJustDisplayed)
                {
                    m_ControllerDialog.HandleInput(inputMap);
                }
                else
                    m_dialogJustDisplayed = false;
            }
            else if (m_displayUserDialog)
            {
                if (!m_dialogJustDisplayed)
                {
                    m_UserDialog.HandleInput(inputMap, true);
                }
                else
                    m_dialogJustDisplayed = false;
            }

            base.HandleInput();
        }

        public void CloseOptions()
        {
        }

        public override void OnExit()
        {
            if (!BlitNet.Online)
            {
                GameController.soundManager.StopEvent(m_lowerVolSnapshot, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                GameController.soundManager.globalPitch = m_storedPitch;
            }
            m_displayControllerDialog = false;
            m_displayUserDialog = false;

            if (!m_wasExitCorrect)
            {
                Game.ScreenManager.disableControllerCheck = false;
                Game.ScreenManager.disableSignedInCheck = false;
            }

            base.OnExit();
        }

        public override void Update(float elapsedSeconds)
        {
            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            if (m_displayControllerDialog)
            {
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
                Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * fadeOpacity);
                m_ControllerDialog.Draw(Camera, elapsedSeconds);
                Camera.End();
            }
            else if (m_displayUserDialog)
            {
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
                Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * fadeOpacity);
                m_UserDialog.Draw(Camera, elapsedSeconds);
                Camera.End();
            }

            base.Draw(elapsedSeconds);
        }
    }
}
