using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// The host's "quit game" option: after a confirm dialog, ends the game for every player and goes back to the title.
    /// </summary>
    internal class QuitGameOptionsObj : OptionsObj
    {
        private OptionsDialogObj m_dialogObj;

        public QuitGameOptionsObj(OptionsScreen parentScreen) :
            base(parentScreen, "LOC_ID_OPTIONS_QUIT_GAME")
        {
        }

        public override IEnumerable<object> LoadContent()
        {
            m_dialogObj = new OptionsDialogObj(m_parentScreen.Game);
            foreach (object item in m_dialogObj.LoadContent())
                yield return null;

            m_dialogObj.SetDialogText("LOC_ID_OPTIONS_QUIT_GAME_CONFIRM");
            m_dialogObj.SetConfirm("LOC_ID_GENERAL_YES", QuitGame);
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

        /// <summary>Counts a stage left unfinished as quit, unpauses the screens, lets every player go (saving their profiles) and loads the title.</summary>
        public static void QuitGame()
        {
            GameController game = GameController.g_game;
            StatsHelper.CheckLevelQuit(game.ScreenManager.arenaScreen);

            foreach (Screen screen in game.ScreenManager.GetScreens())
            {
                if (screen.IsPaused)
                {
                    screen.UnpauseScreen();
                }
            }

            game.PlayerManager.DeactivateAllPlayers();
            Tweener.Tween.RunFunction(0, game.ScreenManager, "LoadScreen", ScreenType.Title, "", 0);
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
