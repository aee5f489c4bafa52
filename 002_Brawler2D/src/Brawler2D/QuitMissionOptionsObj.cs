using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    internal class QuitMissionOptionsObj : OptionsObj
    {
        private OptionsDialogObj m_dialogObj;

        public QuitMissionOptionsObj(OptionsScreen parentScreen) : 
            base(parentScreen, "LOC_ID_OPTIONS_QUIT_MISSION")
        {
        }

        public override IEnumerable<object> LoadContent()
        {
            m_dialogObj = new OptionsDialogObj(m_parentScreen.Game);
            foreach (object item in m_dialogObj.LoadContent())
                yield return null;

            m_dialogObj.SetDialogText("LOC_ID_OPTIONS_QUIT_MISSION_CONFIRM");
            m_dialogObj.SetConfirm("LOC_ID_GENERAL_YES", QuitMission);
            m_dialogObj.SetCancel("LOC_ID_GENERAL_NO", Cancel);
            m_dialogObj.Position = new Vector2(480, 240);
            m_dialogObj.forceDraw = true;
            foreach (object item in base.LoadContent())
                yield return null;
        }

        public override void OnEnter()
        {
            m_dialogObj.Display();
            base.OnEnter();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            m_dialogObj.HandleInput(inputMap);
        }

        public void Cancel()
        {
            optionsScreen.DeselectAllOptionsObjs();
        }

        public void QuitMission()
        {
            System.Console.WriteLine("Calling CheckLevelQuit from QuitMission()");
            StatsHelper.CheckLevelQuit(optionsScreen.Game.ScreenManager.arenaScreen);

            Net.Master.LoadScreen(ScreenType.Map, m_parentScreen.Game.PlayerManager.hostPlayer.currentMap);

            Screen[] screenArray = optionsScreen.Game.ScreenManager.GetScreens();
            foreach(Screen screen in screenArray)
            {
                if(screen.IsPaused == true)
                {
                    screen.UnpauseScreen();
                }
            }
            Tweener.Tween.RunFunction(0, optionsScreen.Game.ScreenManager, "LoadScreen", ScreenType.Map, 
                optionsScreen.Game.PlayerManager.hostPlayer.currentMap, optionsScreen.hostControllerIndex);
        }

        public override void DrawSuboptions(Camera2D camera, float elapsedSeconds)
        {
            if (isSelected == true)
            {
                m_dialogObj.Draw(camera, elapsedSeconds);
            }
        }

        public override void Reset()
        {
        }
    }
}
