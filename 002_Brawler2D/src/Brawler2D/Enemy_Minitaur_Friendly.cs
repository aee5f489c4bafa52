/*
 * A minitaur that is not an enemy and that weapons do not collide with. The constructor sets these
 * flags, and LoadContent streams in four minitaur spritesheets before the base content.
 * InitializeData and InitializeLogic let the base class run first and then overwrite parts of its
 * result. The logic keeps only idle and walking sets, and OnSpawn picks the look at random before
 * the base spawn runs.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using SpriteSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;

namespace Brawler2D
{
    public class Enemy_Minitaur_Friendly : Enemy_Minitaur_Basic
    {
        /// <summary>
        /// Sets the sprite straight away so the object has one before LoadContent has run.
        /// </summary>
        public Enemy_Minitaur_Friendly(GameController game)
            : base(game)
        {
            Name = "Minitaur_Basic";
            m_objType = 157;

            isNotEnemy = true;
            weaponCollidable = false;

            ChangeSprite("Enemy_Minitaur_Basic");
        }

        public override IEnumerable<object> LoadContent()
        {
            //Definitions
            foreach (var item in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Minitaur_Basic_Spritesheet") as IEnumerable<object>) { yield return null; }
            // The path is recorded only after its sheet has finished loading.
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Minitaur_Basic_Spritesheet");

            foreach (var item in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Minitaur_Advanced_Spritesheet") as IEnumerable<object>) { yield return null; }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Minitaur_Advanced_Spritesheet");

            foreach (var item in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Minitaur_Expert_Spritesheet") as IEnumerable<object>) { yield return null; }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Minitaur_Expert_Spritesheet");

            foreach (var item in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Minitaur_Miniboss_Spritesheet") as IEnumerable<object>) { yield return null; }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Minitaur_Miniboss_Spritesheet");
            // Set again now that all four sheets have been loaded.
            ChangeSprite("Enemy_Minitaur_Basic");

            foreach (var item in base.LoadContent()) { yield return null; }
        }

        protected override void InitializeData()
        {
            // Base runs first so the values below replace its settings instead of being reset by
            // it.
            base.InitializeData();
            shadowYOffset = 30;
            m_enrageInvulnDuration = 0;
            ENRAGE_HP_TRIGGER = 0.6f;
            m_summonShieldHP = 0.6f;
        }
    
        protected override void InitializeLogic()
        {
            //Let base create the logic first. Most will be overwritten.
            base.InitializeLogic();

            //Response Logic
            LogicBlock responseLB = new LogicBlock(m_rng);
            // Every block built below holds only the idle and walk sets, so none of them can
            // choose an attack.
            responseLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetCooldownResponseLB(responseLB, 100, 00, 00);

            //Wander Logic
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, 100, 00, 00);

            //Range Logic
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetProjectileRangeLogic(m_projectileLB, 100, 00, 00);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetMeleeRangeLogic(m_meleeLB, 100, 00, 00);
        }

        public override void OnSpawn()
        {
            // The result selects one of the four sprites loaded in LoadContent; a value with no
            // matching case leaves the sprite unchanged.
            int randomResult = cs.Blit.RNG.@get(432).RandomInt(0, 3);
            switch (randomResult)
            {
                case 0:
                    ChangeSprite("Enemy_Minitaur_Basic");
                    break;
                case 1:
                    ChangeSprite("Enemy_Minitaur_Advanced");
                    break;
                case 2:
                    ChangeSprite("Enemy_Minitaur_Expert");
                    break;
                case 3:
                    ChangeSprite("Enemy_Minitaur_Miniboss");
                    break;
            }

            // Called after the sprite change, so the base spawn runs with the chosen look.
            base.OnSpawn();
        }
    }
}
