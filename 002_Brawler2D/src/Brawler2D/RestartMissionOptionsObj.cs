/*
 * Offers a "restart mission" entry in the options menu that asks for yes/no confirmation and, on
 * yes, reloads the current arena stage from its start. The static RestartMission tells the network
 * master to restart, unpauses screens, clears every active player's checkpoint, and schedules the
 * stage load.
 */
using System;
using System.Collections.Generic;
using Tweener.Ease;
using cs;
using JalmeVik;
using Microsoft.Xna.Framework;
using static BlitNet;

namespace Brawler2D
{
    class RestartMissionOptionsObj : OptionsObj
    {
        OptionsDialogObj m_dialogObj;

        public RestartMissionOptionsObj(OptionsScreen parentScreen) : base(parentScreen, "LOC_ID_OPTIONS_RESTART_MISSION") { }

        public override IEnumerable<Object> LoadContent()
        {
            m_dialogObj = new OptionsDialogObj(m_parentScreen.Game);
            foreach (Object o in m_dialogObj.LoadContent())
                yield return null;
            m_dialogObj.SetDialogText("LOC_ID_OPTIONS_RESTART_MISSION_CONFIRM");
            m_dialogObj.SetConfirm("LOC_ID_GENERAL_YES", RestartMission);
            m_dialogObj.SetCancel("LOC_ID_GENERAL_NO", Cancel);
            m_dialogObj.Position = new Vector2(480, 240);
            m_dialogObj.forceDraw = true;

            foreach (Object o in base.LoadContent())
                yield return null;
        }

        public override void OnEnter()
        {
            m_dialogObj.Display();
            base.OnEnter();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            // All input goes to the dialog; its confirm and cancel callbacks are set in
            // LoadContent.
            m_dialogObj.HandleInput(inputMap, false);
        }
        public void Cancel()
        {
            this.optionsScreen.DeselectAllOptionsObjs();
        }
        public void RestartMission()
        {
            // Passes along the controller that opened the menu, which is handed on to the stage
            // load.
            RestartMission(this.optionsScreen.hostControllerIndex);
        }

        public static void RestartMission(int hostControllerIndex)
        {
            Net.Master.RestartMission();
            Screen[] screens = GameController.g_game.ScreenManager.GetScreens();
            foreach (Screen item in screens)
            {
                if (!item.IsPaused)
                    continue;
                item.UnpauseScreen();
            }
            // Together with the cleared checkpoint names below, this makes the reload start at the
            // beginning of the stage rather than at a checkpoint.
            Net.sm.loadFromCheckpoint = false;

            for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
            {
                PlayerObj playerObj = Net.pm.activePlayerArray[i];
                playerObj.checkpointStageName = "";
                playerObj.checkpointTransitionZoneTag = "";
            }

            // Without an arena screen nothing is loaded, though the restart call and checkpoint
            // clearing have already happened.
            if (GameController.g_game.ScreenManager.arenaScreen != null)
            {
                // Runs LoadScreen through the tweener with zero delay, passing the arena's stage
                // name and the host controller index.
                Tweener.Tween.RunFunction(0f, GameController.g_game.ScreenManager, "LoadScreen",
                      GameController.g_game.ScreenManager.arenaScreen.stageName, hostControllerIndex);
            }
        }

        public override void DrawSuboptions(Camera2D camera, float elapsedSeconds)
        {
            // The dialog is drawn only while this entry is selected.
            if (isSelected)
                m_dialogObj.Draw(camera, elapsedSeconds);
        }

        // Overload in inheritors.
        public override void Reset() { }





    }
}
