/*
 * Builds a harmless phantom variant of the Charon clone: it keeps the clone's spawn-in sequence
 * and knockdown response, but replaces both range logic blocks so it only idles, walks, melees or
 * dodges. Collision, targeting and kill counting are switched off at construction and re-applied
 * before every update and after every reset.
 */
using JalmeVik;

using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class Boss_Charon_Dementia : Boss_Charon_Clone
    {
        public Boss_Charon_Dementia(GameController game) : base(game)
        {
            this.Name = "Charon_Dementia";
            m_objType = (int)EnemyType.Boss_Charon_Dementia;
            hasShadow = true;
            showHealthBar = false;
            isBoss = false;
            this.Collidable = false;
            isTargetable = false;
            ellipseCollidable = false;
            killCountable = false;
            m_killEvent = "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_copy_killed";
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // Built after base.InitializeLogic, so these blocks replace the ones the clone just
            // assigned.
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_castFireballLS, m_castIceballLS, m_castEarthLS, m_castDoomLS, m_castCurseLS,
                m_meleeAttackLS, m_dodgeLogic, m_dodgeSpawnLS);
            // Weights match the eleven sets by position; all five casts get 0, leaving
            // 2+6+12+55+25 = 100.
            SetProjectileRangeLogic(m_projectileLB, new int[] { 2, 6, 12, 0, 0, 0, 0, 0, 55, 25, 0 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_castFireballLS, m_castIceballLS, m_castEarthLS, m_castDoomLS, m_castCurseLS,
                m_meleeAttackLS, m_dodgeLogic, m_dodgeSpawnLS);
            // Also totals 100: 2+13+65+20, with walking to melee range never picked.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 2, 0, 13, 0, 0, 0, 0, 0, 65, 20, 0 });
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
        }

        public override void Update(float elapsedSeconds)
        {
            ellipseCollidable = false;
            weaponCollidable = false;
            isTargetable = false;

            base.Update(elapsedSeconds);
        }
        
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            // Flags are set after the base reset so its values cannot override them.
            base.Reset(resetDeathState, stopAllTweens);

            ellipseCollidable = false;
            weaponCollidable = false;
            isTargetable = false;
        }
    }
}
