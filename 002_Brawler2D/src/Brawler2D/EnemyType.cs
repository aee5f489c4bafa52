/*
 * Defines two further Black Mask enemy variants and two logic actions for enemy and arena scripts.
 * Each variant builds on the basic mask, then swaps in its own name, type id and sprite. Its
 * InitializeData runs the base setup first and then retunes the orb flags and colour. The expert
 * also resizes its shadow and collision area, and on spawn gains a rainbow shield sized by player
 * count plus a random commander effect. CallCooldownAction starts an enemy's cooldown and moves on
 * at once. CheckXEnemiesLeftAction holds its logic set, polling every update until the arena's
 * alive count falls to its threshold.
 */
using System;
using JalmeVik;
using SpriteSystem2;
using Brawler2D;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class Enemy_BlackMask_Advanced : Enemy_BlackMask_Basic
    {
        public Enemy_BlackMask_Advanced(GameController game)
            : base(game)
        {
            this.Name = "BlackMask_Advanced";

            m_objType = (int)EnemyType.Enemy_BlackMask_Advanced;

            this.ChangeSprite("Enemy_BlackMask_Advanced");
        }

        protected override void InitializeData()
        {
            // Base setup runs first so the orb assignments below override the basic mask's
            // defaults instead of being overwritten by them.
            base.InitializeData();

            // Advanced masks summon projectiles only, never orbs, and tint the summoning red; the
            // expert below enables both and uses yellow.
            m_orbSpawnOrb = false;
            m_orbSpawnProjectile = true;
            m_orbSummoningColor = Color.Red;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }
    }

    public class Enemy_BlackMask_Expert : Enemy_BlackMask_Basic
    {
        public Enemy_BlackMask_Expert(GameController game)
            : base(game)
        {
            this.Name = "BlackMask_Expert";

            m_objType = (int)EnemyType.Enemy_BlackMask_Expert;

            this.ChangeSprite("Enemy_BlackMask_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowYOffset = 74;
            shadowWidth = 110;
            // The collision ellipse is tied to the shadow width, so both end up 110 wide and the
            // hit area matches the drawn shadow.
            collisionEllipseWidth = shadowWidth;

            m_orbSpawnOrb = true;
            m_orbSpawnProjectile = true;
            m_orbSummoningColor = Color.Yellow;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            // Give this expert mask a shield if there is at least 1 active player, and apply a random commander effect.
            var numActivePlayers = Game.PlayerManager.numActivePlayers;
            // The shield table is indexed by numActivePlayers - 1, so zero players would read
            // index -1; with 2 players it reads entry 1.
            if (numActivePlayers > 0)
            {
              ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numActivePlayers - 1], true);
            }
  
            // The commander effect is applied whether or not a shield was given.
            ApplyRandomCommanderEffect();
        }
    }
}   


//==============================================================================
//                           LOGIC ACTIONS
//==============================================================================


namespace Brawler2D
{
    //CALL ENEMY COOLDOWN LOGIC ACTION
    public class CallCooldownAction : LogicAction
    {
        private EnemyObj m_enemy;
        //CONSTRUCTOR
        public CallCooldownAction(EnemyObj enemy)
            : base("Call Cooldown Action")
        {
            m_enemy = enemy;
        }

        /// <summary>
        /// Starts the enemy's cooldown and hands on to the next action in the same call, so this
        /// action never waits.
        /// </summary>
        protected override void Execute()
        {
            m_enemy.StartCooldownCounter();
            ExecuteNext();
        }
        public override object Clone()
        {
            // The clone refers to the same enemy object, not a copy of it.
            return new CallCooldownAction(m_enemy);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_enemy = null;
                base.Dispose();
            }
        }

    }



    //CHECK TO SEE IF THERE ARE X ENEMIES LEFT. IF SO, THEN ILL GO TO NEXT LOGIC ACTION. SIMILAR TO PROPERTYVALUEREACHEDACTION.
    public class CheckXEnemiesLeftAction : LogicAction, MNetUpdateMaster
    {
        /// <summary>
        /// Stays false until the logic set reaches this action, so Update does no counting before
        /// then.
        /// </summary>
        bool m_execute = false;
        int m_value;
        ArenaZone m_arenaZone;
        //CONSTRUCTOR
        public CheckXEnemiesLeftAction(ArenaZone arenaZone, int enemiesLeft)
            : base("Check X Enemies Left Action")
        {
            m_arenaZone = arenaZone;
            m_value = enemiesLeft;
        }

        protected override void Execute()
        {
            m_execute = true;
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_execute)
            {
                // Uses <= rather than ==, so with a threshold of 2 the set continues at 2, 1 or 0
                // enemies, even if several died in one frame.
                if (m_arenaZone.enemiesAlive <= m_value)
                {
                    ParentLogicSet.ExecuteNext(this, false);
                }
            }
            // The base update runs every frame, whether or not this action is waiting.
            base.Update(elapsedSeconds);
        }
        public override object Clone()
        {
            return new CheckXEnemiesLeftAction(m_arenaZone, m_value);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_arenaZone = null;
                base.Dispose();
            }
        }

    }



}
