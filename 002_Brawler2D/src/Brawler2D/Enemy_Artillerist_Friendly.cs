/*
 * Defines a non-hostile artillerist that reuses the basic artillerist's behaviour. The constructor
 * marks it as not an enemy and not weapon-collidable. LoadContent loads all four artillerist
 * spritesheets before the base content, so any of them can be shown. InitializeLogic gives every
 * range a logic block holding only idle and walk sets, with no attack. OnSpawn picks one of the
 * four sprites at random before the base spawn runs.
 */
namespace Brawler2D
{
    // Group: member variables
    #region

    public class Enemy_Artillerist_Friendly : Enemy_Artillerist_Basic
    {

        #endregion

        public Enemy_Artillerist_Friendly(GameController game)
            : base(game)
        {
            // Main
            this.Name = "Artillerist_Basic";
            // The type id is the friendly one, while Name still reads as the basic artillerist.
            m_objType = (int)EnemyType.Enemy_Artillerist_Friendly;

            // Other
            this.isNotEnemy = true;
            this.weaponCollidable = false;
            this.ChangeSprite("Enemy_Artillerist_Basic");
        }

        #region

        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            // Each sheet loads through a coroutine and this method yields once per step, so the
            // caller drives loading step by step. The path is registered with the screen manager
            // only after that sheet's loop ends.
            foreach (object obj in SpriteSystem2.SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Artillerist_Basic_Spritesheet"))
                yield return null;
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Artillerist_Basic_Spritesheet");

            foreach (object obj in SpriteSystem2.SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Artillerist_Advanced_Spritesheet"))
                yield return null;
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Artillerist_Advanced_Spritesheet");

            foreach (object obj in SpriteSystem2.SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Artillerist_Expert_Spritesheet"))
                yield return null;
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Artillerist_Expert_Spritesheet");

            foreach (object obj in SpriteSystem2.SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//Enemy_Artillerist_Miniboss_Spritesheet"))
                yield return null;
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//Enemy_Artillerist_Miniboss_Spritesheet");
            // The sprite is reset to the basic look once every sheet is loaded, before the base
            // content loads.
            this.ChangeSprite("Enemy_Artillerist_Basic");

            // Base content loads last, after all four tier sheets are available.
            foreach (object obj in base.LoadContent())
                yield return null;
        }

        override protected void InitializeData()
        {
            base.InitializeData();
        }

        override protected void InitializeLogic()
        {
            base.InitializeLogic();

            // Group: Enemy Behaviors
            #region

            // Group: Cooldown Behavior
            #region

            JalmeVik.LogicBlock logicBlock = new JalmeVik.LogicBlock(m_rng);
            // Every block here holds the same three sets: idle, walk to melee and walk to
            // projectile. So in any range the artillerist chooses only between idling and moving.
            logicBlock.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // The three numbers follow the order of the sets added above, giving idle 100 and each
            // walk 0 during cooldown.
            this.SetCooldownResponseLB(logicBlock, 100, 0, 0);

            #endregion

            // Group: Wander Range Behavior
            #region

            m_wanderLB = new JalmeVik.LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // Wander, projectile and melee ranges use the same 90, 0, 10 split across idle, walk
            // to melee and walk to projectile.
            this.SetWanderRangeLogic(m_wanderLB, 90, 0, 10);

            #endregion

            // Group: Projectile Range Behavior
            #region

            m_projectileLB = new JalmeVik.LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            this.SetProjectileRangeLogic(m_projectileLB, 90, 0, 10);
            
            #endregion

            // Group: Melee Range Behavior
            #region

            m_meleeLB = new JalmeVik.LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            this.SetMeleeRangeLogic(m_meleeLB, 90, 0, 10);

            #endregion

            #endregion
        }

        #endregion

        #region

        override public void OnSpawn()
        {
            // The switch covers values 0 to 3. A value outside those cases leaves the sprite set
            // earlier unchanged.
            int rand = cs.Blit.RNG.get(340).RandomInt(0, 3);
            switch (rand)
            {
                case 0: this.ChangeSprite("Enemy_Artillerist_Basic"); break;
                case 1: this.ChangeSprite("Enemy_Artillerist_Advanced"); break;
                case 2: this.ChangeSprite("Enemy_Artillerist_Expert"); break;
                case 3: this.ChangeSprite("Enemy_Artillerist_Miniboss"); break;
            }

            // The base spawn runs only after the sprite has been chosen.
            base.OnSpawn();
        }

        #endregion
    }
}
