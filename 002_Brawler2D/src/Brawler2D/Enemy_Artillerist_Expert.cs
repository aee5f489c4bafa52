/*
 * Defines the expert artillerist. It reuses the basic artillerist's setup and widens its shadow
 * and collision ellipse. At projectile and melee range it uses the mega-line strike in place of
 * the line strike, with the same weights as the advanced variant. It also gets a random commander
 * effect each time it spawns.
 */
using JalmeVik;
using Brawler2D;

namespace Brawler2D
{
    public class Enemy_Artillerist_Expert : Enemy_Artillerist_Basic
    {
        public Enemy_Artillerist_Expert(GameController game)
            : base(game)
        {
            this.Name = "Artillerist_Expert";
            m_objType = (int)EnemyType.Enemy_Artillerist_Expert;

            this.ChangeSprite("Enemy_Artillerist_Expert");
        }

        //Loads important enemy EV data and other generalities into the enemy
        protected override void InitializeData()
        {
            base.InitializeData();

            // These are assigned after base.InitializeData, so they override any sizes the base
            // sets. The 48 * 1.0f product evaluates to 48.
            shadowWidth = 48 * 1.0f;
            collisionEllipseWidth = 48 * 1.0f;
            shadowYOffset = 28;
        }

        //Defines the enemy's Logic Blocks
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            #region LB For ProjectileRange
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_callArtilleryMegaLineLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 5, 10, 15, 70});
            #endregion
            #region LB For MeleeRange
            m_meleeLB = new LogicBlock(m_rng);
            // The four weights line up with idle, walk, dodge and mega-line in that order, so the
            // enemy never idles at melee range.
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_callArtilleryMegaLineLogic);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 25, 35, 40});
            #endregion
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            // Called after base.OnSpawn has finished its own spawn handling.
            ApplyRandomCommanderEffect();
        }
    }
}
