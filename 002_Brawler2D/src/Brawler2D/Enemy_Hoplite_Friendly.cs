/*
 * A friendly hoplite that reuses the basic hoplite's behaviour but is flagged as not an enemy and
 * does not collide with weapons. LoadContent streams in all four hoplite spritesheets so that
 * OnSpawn can later switch to any of the four looks at random. InitializeLogic replaces the base
 * logic blocks with ones built from the same three actions.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;
using SpriteSystem2;

namespace Brawler2D
{
    public class Enemy_Hoplite_Friendly : Enemy_Hoplite_Basic
    {
        #region Data

        /// <summary>
        /// Sets the Basic sprite right away so the object has a look before content loading or
        /// spawning.
        /// </summary>
        public Enemy_Hoplite_Friendly(GameController game)
            : base(game)
        {
            Name = "Hoplite_Basic";
            m_objType = (int)EnemyType.Enemy_Hoplite_Friendly;
            isNotEnemy = true;
            weaponCollidable = false;

            ChangeSprite("Enemy_Hoplite_Basic");
        }

        /// <summary>
        /// Runs as a coroutine: every step of each sheet load yields null so the caller can spread
        /// loading across frames, and each path is registered with the ScreenManager only after its
        /// sheet finishes loading. All four sheets are loaded because OnSpawn may switch to any of
        /// them.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            foreach (object o in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Hoplite_Basic_Spritesheet")) { yield return null; }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Hoplite_Basic_Spritesheet");

            foreach (object o in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Hoplite_Advanced_Spritesheet")) { yield return null; }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Hoplite_Advanced_Spritesheet");

            foreach (object o in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Hoplite_Expert_Spritesheet")) { yield return null; }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Hoplite_Expert_Spritesheet");

            foreach (object o in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Hoplite_Miniboss_Spritesheet")) { yield return null; }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Hoplite_Miniboss_Spritesheet");
            // Restores the Basic sprite after the other sheets are loaded, then lets the base
            // class finish its own loading.
            ChangeSprite("Enemy_Hoplite_Basic");

            foreach (object o in base.LoadContent()) { yield return null; }
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        #endregion

        #region Logic

        /// <summary>
        /// Every block gets the same three sets: idle and the two walk actions. The alert block is
        /// configured with 100, 0, 0, while the wander, projectile and melee blocks all use 90, 0,
        /// 10.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            //============================
            //Designation: Alert
            //Description: Responds to player position after cooldown
            LogicBlock alertLB = new LogicBlock(m_rng);
            alertLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetCooldownResponseLB(alertLB, 100, 0, 0);

            //====================
            //Designation: Wander
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, 90, 0, 10);

            //=======================
            //Designation: Projectile
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetProjectileRangeLogic(m_projectileLB, 90, 0, 10);

            //===================
            //Designation: Melee
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetMeleeRangeLogic(m_meleeLB, 90, 0, 10);
        }

        #endregion

        public override void OnSpawn()
        {
            // Picks a look at random. A result outside 0 to 3 matches no case and keeps the
            // current sprite, and base.OnSpawn runs either way.
            int currRooster = cs.Blit.RNG.get(1018).RandomInt(0, 3);

            switch (currRooster)
            {
                case 0:
                    ChangeSprite("Enemy_Hoplite_Basic");
                    break;
                case 1:
                    ChangeSprite("Enemy_Hoplite_Advanced");
                    break;
                case 2:
                    ChangeSprite("Enemy_Hoplite_Expert");
                    break;
                case 3:
                    ChangeSprite("Enemy_Hoplite_Miniboss");
                    break;
            }
            base.OnSpawn();
        }
    }
}
