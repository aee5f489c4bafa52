/*
 * Runs a challenge stage that holds a monolith, and records on exit whether it was beaten.
 * Initialize stores the skill type of the first Monolith_1 enemy. OnEnter takes every current and
 * global enemy out of the physics manager before the base entry logic runs. OnExit marks the stage
 * Beaten for all players when the host has any level in that skill type, and Unlocked otherwise.
 */
#region Using Statements

using System;

using JalmeVik;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion // Using Statements

namespace Brawler2D
{
    class Level_W02_Special_05 : ArenaScreen
    {
        private SkillType m_monolithType;

        public Level_W02_Special_05(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Flex_Challenge;
        }

        public override void Initialize()
        {
            base.Initialize();

            for (int i = 0; i < Game.EnemyManager.enemyArray_count; i++)
            {
                EnemyObj enemy = Game.EnemyManager.enemyArray[i];

                Monolith_1 monolith = enemy as Monolith_1;

                if (monolith != null)
                {
                    m_monolithType = monolith.monolithSkillType;
                    // Returns on the first match, so any later monoliths are ignored.
                    return;
                }
            }
        }

        public override void OnEnter()
        {
            // Done before base.OnEnter, so the removal is already in place when the base entry
            // logic runs.
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                Game.PhysicsManager.RemoveObj(currentAndGlobalEnemyArray[i]);
            }

            base.OnEnter();
        }

        public override void OnExit()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            string stageName = this.ToString().Replace("Brawler2D.", "");
            if (player != null)
            {
                if (player.GetSkillLevel(m_monolithType) > -1) // Boss has been defeated.
                {
                    // Regardless of whether the host beat the monolith or host skipped the monolith, but the guest beat
                    // it, the host gets credit for the win.
                    Game.PlayerManager.SetAllPlayerStageState(stageName, StageState.Beaten,
                        false, true, true);
                }
                else
                {
                    Game.PlayerManager.SetAllPlayerStageState(stageName, StageState.Unlocked,
                        true, true, false);
                    Game.ScreenManager.RemoveStageAnimationState(stageName);
                }
            }

            base.OnExit();
        }
    }
}
