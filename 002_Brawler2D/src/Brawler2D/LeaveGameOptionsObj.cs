/*
 * Offers a "leave game" entry in the options menu. Choosing it shows a yes/no confirmation dialog,
 * and on yes it removes the player bound to the options screen's host controller from the match.
 * LoadContent must run before OnEnter, HandleInput or Draw, because it creates the dialog and
 * wires its callbacks to LeaveGame and Cancel. The static LeaveGame does the actual removal: it
 * unpauses screens, releases the player's gamepad and loadout, may record a level quit,
 * deactivates a non-host player, and sends everyone to the title screen when the match cannot
 * continue.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using cs;
using static BlitNet;


namespace Brawler2D
{
    class LeaveGameOptionsObj : OptionsObj
    {
        /// <summary>
        /// Created in LoadContent, so it is null until loading has run.
        /// </summary>
        OptionsDialogObj m_dialogObj;

        public LeaveGameOptionsObj(OptionsScreen parentScreen) : base(parentScreen, "LOC_ID_NETWORK_LEAVE_GAME") { }

        public override IEnumerable<Object> LoadContent()
        {
            m_dialogObj = new OptionsDialogObj(m_parentScreen.Game);
            // Yields once per dialog loading step, so whoever iterates this can spread the work
            // out; the dialog is only configured once its content exists.
            foreach (Object o in m_dialogObj.LoadContent())
                yield return null;
            m_dialogObj.SetDialogText("LOC_ID_NETWORK_LEAVE_GAME_CONFIRM");
            m_dialogObj.SetConfirm("LOC_ID_GENERAL_YES", LeaveGame);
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

        /// <summary>
        /// Input goes only to the dialog and not to the base options object, so the dialog owns all
        /// input while this entry is active.
        /// </summary>
        public override void HandleInput(BrawlerMap inputMap)
        {
            m_dialogObj.HandleInput(inputMap, false);
        }
        public void Cancel()
        {
            m_dialogObj.OnExit();
            this.optionsScreen.DeselectAllOptionsObjs();
        }
        public void LeaveGame()
        {
            // The player is looked up by the options screen's host controller index, so the leaver
            // is whoever opened the menu.
            PlayerObj player_ = GameController.g_game.PlayerManager.GetPlayerAtControllerIndex(optionsScreen.hostControllerIndex);
            // Offline, when a non-host leaves, player 0's second swappable class is reassigned
            // before the removal.
            if (!BlitNet.Online && !player_.isHost)
            {
                PlayerObj plr = Net.pm.playerArray[0];
                if (GlobalEV.RANDOMIZE_ONEPLAYER_SWAPPING)
                {
                    // The bump keeps the result distinct from the first class. With first = 2, a
                    // roll of 2 becomes 3, while a roll of 1 stays 1.
                    int c = cs.Blit.RNG.get(22).RandomInt(1, 3);
                    if (c >= (int)plr.firstSwappableClassType)
                        c++;
                    plr.secondSwappableClassType = (ClassType)c;
                }
                else
                {
                    int maxLevel = 0;
                    // Scans class values 1 to 4, skipping the first swappable class. Because the
                    // test is >=, a tie goes to the later class: levels 3, 5 (first), 3, 1 pick
                    // class 3.
                    for (int i = 1; i < 5; i++)
                    {
                        ClassType cl = (ClassType)i;
                        int cLevel = plr.GetClassLevel(cl);
                        if (cLevel >= maxLevel && cl != plr.firstSwappableClassType)
                        {
                            plr.secondSwappableClassType = (ClassType)i;
                            maxLevel = cLevel;
                        }
                    }
                }

            }
            LeaveGame(player_);
            this.optionsScreen.DeselectAllOptionsObjs();
            this.optionsScreen.CloseOptions();
        }
        public static void LeaveGame(PlayerObj player_)
        {
            PlayerObj playerObj = player_;
            GameController game = GameController.g_game;

            // Paused screens are unpaused before the active check, so this happens even when the
            // player is already inactive.
            Screen[] screens = GameController.g_game.ScreenManager.GetScreens();
            foreach (Screen item in screens)
            {
                if (!item.IsPaused)
                    continue;
                item.UnpauseScreen();
            }

            if (!playerObj.active)
            {
                return;
            }
            else
            {
                int num = 0;
                // The gamepad is released only for a local player, and only outside an RPC call
                // and when uP2P.call() returns 0.
                if (playerObj.IsLocal() && !Net.isRPC && uP2P.call() == 0)
                {
                    BlitNet.Lobby.DropGamepad((ulong)playerObj.playerIndex);
                }

                if (Net.HasScreen<LoadoutScreen>())
                    Net.GetScreen<LoadoutScreen>().GetMenuSubscreen(playerObj.playerIndex).currentMenuObj.CancelOnline();

                // Counted before deactivation, so a count of 2 here means one player will remain.
                num = Net.pm.activePlayerArray_count;
                if (BlitNet.Online && BlitNet.Lobby.IsMaster && num == 2 && !playerObj.isHost)
                {
                    Console.WriteLine("Calling CheckLevelQuit from LeaveGame() due to online game with one player remaining");
                    StatsHelper.CheckLevelQuit(game.ScreenManager.arenaScreen);
                }
                else if (!BlitNet.Online && playerObj.isHost)
                {
                    Console.WriteLine("Calling CheckLevelQuit from LeaveGame() due to offline game host player leaving");
                    StatsHelper.CheckLevelQuit(game.ScreenManager.arenaScreen);
                }
                
                // The host is not deactivated here. The class is read first because shields are
                // reshuffled for the class the leaver was using.
                if (!playerObj.isHost)
                {
                    (GameController.g_game.ScreenManager.GetScreenFromType(ScreenType.Loadout, false) as LoadoutScreen).SetProfileLocked(playerObj.profileIndex, false);
                    ClassType classType = playerObj.currentClassType;
                    game.PlayerManager.DeactivatePlayer(playerObj);
                    game.EnemyManager.ReShuffleEnemyShields(classType);
                    game.EnemyManager.ReTargetEnemies(playerObj);
                }

                //END GAME
                bool localPlayersInMatch = false;
                // Checked after the deactivation above, so it reflects the players who are left.
                for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
                    localPlayersInMatch = localPlayersInMatch || Net.pm.activePlayerArray[i].IsLocal();

                num = Net.pm.activePlayerArray_count;
                // Ends the match when the host leaves. Otherwise it ends only online with no
                // loadout screen, and only if no local player remains or at most one player is
                // active.
                if (playerObj.isHost || (!localPlayersInMatch || num <= 1) && (BlitNet.Online && !Net.HasScreen<LoadoutScreen>()))
                {
                    game.PlayerManager.DeactivateAllPlayers();
                    Tweener.Tween.RunFunction(0, GameController.g_game.ScreenManager, "LoadScreen", ScreenType.Title, "", 0);
                    Net.im.Update(0.1f);
                    return;
                }
            }
            
            
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            // The dialog appears only while this entry is selected.
            if (isSelected)
                m_dialogObj.Draw(camera, elapsedSeconds);
        }

        // Overload in inheritors.
        public override void Reset() { }
    }


}
