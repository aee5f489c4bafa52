/*
 * Overlay for dropped online players: on entry it may pause the arena, then each frame the
 * disconnected players' stat panels fade toward zero saturation while a bar shows a waiting
 * message. OnEnter resets the saturation, the 20-second timer and the exit flag. Update counts the
 * timer down and calls Close(true) when it expires, which kicks the disconnected players' peers.
 * Close unpauses screens, plays the panels' leave effect and schedules removal of this screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;
using Tweener;

namespace Brawler2D
{
    public class NetPauseScreen : BrawlerScreen
    {
        /// <summary>
        /// One value per player, indexed by playerIndex, so indexes must lie from 0 to 3. Each
        /// value is passed as the HSV saturation when that player's panel is drawn.
        /// </summary>
        float[] saturation = { 1, 1, 1, 1 };

        /// <summary>
        /// Seconds left before Update closes the screen with kicking enabled; OnEnter sets it to
        /// 20.
        /// </summary>
        float m_timeShown = 0;
        /// <summary>
        /// Set by Close so that later calls return early. Update keeps calling Close on every frame
        /// after the timer expires, and this flag stops those repeat calls.
        /// </summary>
        bool m_isExiting = false;

        JalmeVik.CDGRect m_networkBar;
        PlayerActionTextObj m_networkText;

        public NetPauseScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.NetPause;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_networkBar = new JalmeVik.CDGRect(0, 400, 960, 70);
            m_networkText = new PlayerActionTextObj("RobotoBold20Squeezed");
            m_networkText.Text = "";
            m_networkText.Position = m_networkBar.Center;
            m_networkText.FontSize = 12;
            m_networkText.TextAlign = TextAlign.Center;
            m_networkText.WidthAnchorAlign = WidthAlign.Center;
            m_networkText.HeightAnchorAlign = HeightAlign.Center;
            m_networkText.forceDraw = true;

            yield return null;
        }

        public override void Update(float elapsedSeconds)
        {
            if ((m_timeShown -= elapsedSeconds) < 0)
            {
                Close(true);
            }

            for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
            {
                PlayerObj player = Net.pm.activePlayerArray[i];

                // The value moves toward 0 for a disconnected player and toward 1 otherwise, at
                // one unit per second, clamped to 0..1. For example, a disconnected player
                // starting at 1 reaches 0.5 after 0.5 s and 0 after 1 s.
                saturation[player.playerIndex] = MathHelper.Clamp(saturation[player.playerIndex] + (Net.disconnectedPlayers.Contains(player) ? -1 : 1) * elapsedSeconds, 0, 1);

                player.gameStatObj.Update(elapsedSeconds);
            }

            // A host disconnect gets its own message with no names. Otherwise the disconnected
            // players' names are appended, joined by commas with no spaces.
            if (Net.disconnectedPlayers.Any(a => a.isHost))
            {
                m_networkText.Text = LocaleBuilder.getString("LOC_ID_NETWORK_ONLINE_DISCONNECT_WAITING", m_networkText);
            }
            else
            {
                m_networkText.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_WAITING_ONLINE", m_networkText)
                    + string.Join(",", Net.disconnectedPlayers.Select(a => a.playerName));
            }

            // Checked last so the replay warning replaces either network message.
            if (Recording.replay)
            {
                m_networkText.Text = "Replay may break. Guaranteed if someone left.";
            }

            base.Update(elapsedSeconds);
        }

        public override void OnEnter()
        {
            saturation = new float[] { 1f, 1f, 1f, 1f };
            m_timeShown = 20;
            m_isExiting = false;
            // The arena is paused only when it exists, the current screen is neither Loadout nor
            // Loading, and no load is in progress.
            if (Net.sm.arenaScreen != null &&
                Net.sm.CurrentScreenType != ScreenType.Loadout &&
                Net.sm.CurrentScreenType != ScreenType.Loading &&
                !Net.sm.IsLoading())
            {
                Net.sm.arenaScreen.PauseScreen();
            }

            for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
            {
                Net.pm.activePlayerArray[i].gameStatObj.EnterEffect(0.3f);
            }
        }

        //Kick: kicks people who are disconnected
        public void Close(bool kick = false)
        {
            if (m_isExiting)
                return;

            // Unpausing is skipped during a load. Otherwise every paused screen is resumed, not
            // just the arena.
            if (!Net.sm.IsLoading()) 
            {

                if (Net.sm.arenaScreen != null && Net.sm.arenaScreen.IsPaused)
                {
                    Net.sm.arenaScreen.UnpauseScreen();
                }
                foreach (Screen s in Game.ScreenManager.GetScreens())
                {
                    if (s.IsPaused)
                    {
                        s.UnpauseScreen();//fix the unpausing of the find items overlay
                    }
                }
            }


            if (kick)
            {
                List<ulong> uplrIDs = new List<ulong>();
                foreach (PlayerObj player in Net.disconnectedPlayers)
                {
                    // Peer IDs are deduplicated, so a peer returned for more than one player is
                    // kicked only once.
                    ulong uplrID = uP2P.peer((ulong)player.playerIndex);

                    if (!uplrIDs.Contains(uplrID))
                    {
                        uplrIDs.Add(uplrID);
                    }
                }
                foreach (ulong peer in uplrIDs)
                {
                    uP2P.kick(peer);
                }
            }

            for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
            {
                Net.pm.activePlayerArray[i].gameStatObj.LeaveEffect(0.3f);
            }


            // Removal waits 0.301 s, just past the 0.3 given to LeaveEffect. The method is named
            // by a string, so the compiler will not catch a rename of RemoveScreen.
            Tween.RunFunction(0.301f, ScreenManager, "RemoveScreen", this, false);

            m_isExiting = true;
        }

        public override void Draw(float elapsedSeconds)
        {
            //sketchy way of doing colours
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * fadeOpacity);
            Camera.End();
            for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
            {
                PlayerObj player = Net.pm.activePlayerArray[i];
                // Each player gets a separate shader pass because the saturation is set before
                // Begin. With deferred sorting, one shared batch would apply a single value to
                // every panel.
                Game.shaderManager.SetHSVProperties(0f, saturation[player.playerIndex], 0f, 0f);

                Game.shaderManager.Begin(ShaderType.HSV);
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.GetCurrentShader());

                player.gameStatObj.Draw(Camera, elapsedSeconds);

                Camera.End();
                Game.shaderManager.End();
            }


            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            // The bar, 70% black, and its text are drawn after the panels, so they sit on top of
            // them.
            Camera.Draw(GameController.GenericTexture, m_networkBar.ToRectangle(), Color.Black * 0.7f);
            m_networkText.Draw(Camera, elapsedSeconds);
            Camera.End();

            base.Draw(elapsedSeconds);
        }
    }
}
