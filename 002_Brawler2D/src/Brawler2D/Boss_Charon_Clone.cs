using System.Diagnostics;
using System.IO.Compression;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using Tweener;
using Tweener.Ease;

using JalmeVik;
using InputSystem2;

using SpriteSystem2;
using Microsoft.Xna.Framework.Graphics;

#if PC_VERSION
using Steamworks;
using GenericPlatform.PC;
#endif

#if PSN_VERSION
using GenericPlatform.PS4;
#endif

namespace Brawler2D
{
    public class Boss_Charon_Clone: Boss_Charon
    {
        private LogicBlock m_spawnLB;
        private LogicSet m_spawnLS;
        private bool m_spawned = false;

        public Boss_Charon_Clone(GameController game) : base(game)
        {
            this.Name = "Charon_Clone";
            m_objType = (int)EnemyType.Boss_Charon_Clone;
            hasShadow = true;
            showHealthBar = false;
            isBoss = false;
            m_killEvent = "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_copy_killed";
        }

        protected override void InitializeData()
        {
            for (int i = 0; i < goldDropHealthValues.Length; i++)
                goldDropHealthValues[i] = -1;

            base.InitializeData();

            m_healthLBMod = new float[] { 0 };
            m_goldDropHealthValues = new float[] { 0 };

            shieldType = ShieldRotationType.Switch;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_spawnLS = new LogicSet(this.GetType().ToString() + ":m_spawnLS");
            LogicSet.Begin(m_spawnLS);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_dodgeAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_in", this));
            LogicSet.Add(new PlayAnimationAction(this, "DodgeEnd", "DodgeStart"));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.End();

            m_spawnLB = new LogicBlock(m_rng);
            m_spawnLB.AddLogicSet(m_spawnLS);

            LogicBlock m_knockDownLB = new LogicBlock(m_rng);
            m_knockDownLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic, m_getUpDodgeSpawnLS);
            SetKnockdownResponseLB(m_knockDownLB, new int[] { 20, 80, 0 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_castFireballLS, m_castIceballLS, m_castEarthLS, m_castDoomLS, m_castCurseLS,
                m_meleeAttackLS, m_dodgeLogic, m_dodgeSpawnLS);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 2, 5, 8, 10, 10, 10, 0, 0, 35, 20, 0 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_castFireballLS, m_castIceballLS, m_castEarthLS, m_castDoomLS, m_castCurseLS,
                m_meleeAttackLS, m_dodgeLogic, m_dodgeSpawnLS);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 2, 0, 8, 10, 10, 10, 0, 0, 45, 15, 0 });
        }

        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (!m_spawned)
            {
                ExecuteLB(m_spawnLB, new int[] { 100 });
                m_spawned = true;
            }
            else
                base.ChooseLogic(elapsedSeconds);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
        }
        
        public override void Dispose()
        {
            if (!this.IsDisposed == true)
            {
                DisposeHelper(m_spawnLB);
                m_spawnLB = null;
                DisposeHelper(m_spawnLS);
                m_spawnLS = null;
                base.Dispose();
            }
        }
    }
}
