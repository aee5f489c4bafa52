/*
 * Records a stage name as the host player's checkpoint, starts the arena screen's checkpoint
 * animation, and then continues the logic-action chain. A missing host player or arena screen
 * skips only that step. Clone builds a fresh action with the same game and stage name.
 */
using System;
using InputSystem2;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Brawler2D
{
    public class CreateCheckpointAction : LogicAction
    {
        private GameController m_game;
        private string m_stageToLoad;

        public CreateCheckpointAction(GameController game, string stageToLoad) : base("Create Checkpoint Action") { m_game = game; m_stageToLoad = stageToLoad; }

        protected override void Execute()
        {
            PlayerObj player = m_game.PlayerManager.hostPlayer;
            if (player != null)
            {
                player.checkpointStageName = m_stageToLoad;
            }

            ArenaScreen arenaScreen = m_game.ScreenManager.arenaScreen;

            if (arenaScreen != null)
            {
                arenaScreen.overrideCheckpointName = true;
                arenaScreen.StartCheckpointAnimation();
            }

            // This runs whether or not the player or screen was found, so the chain continues even
            // when neither target exists.
            this.ExecuteNext();
        }

        public override object Clone() { return new CreateCheckpointAction(m_game, m_stageToLoad); }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_game = null;

                base.Dispose();
            }
        }
    }
}
