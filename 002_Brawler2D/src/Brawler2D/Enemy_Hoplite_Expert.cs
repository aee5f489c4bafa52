/*
 * Sets up the strongest hoplite variant: a wider shadow and collision ellipse, a longer spell
 * loop, its own stun reaction, and a random commander effect applied on spawn. Stun, knockdown,
 * cooldown, wander, projectile-range and melee-range reactions are each built as a weighted
 * LogicBlock from logic sets inherited from the basic hoplite. Both projectile and melee blocks
 * gain the plain dash attack, and melee swaps multi-dash for dodge-multi-dash.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSystem2;

namespace Brawler2D
{
    public class Enemy_Hoplite_Expert : Enemy_Hoplite_Basic
    {
        public Enemy_Hoplite_Expert(GameController game) : base(game)
        {
            Name = "Hoplite_Expert";
            m_objType = (int) EnemyType.Enemy_Hoplite_Expert;

            ChangeSprite("Enemy_Hoplite_Expert");
        }

        protected override void InitializeData()
        {
            // Runs first so the size and spell values set here replace the base ones.
            base.InitializeData();

            shadowWidth = 52;
            collisionEllipseWidth = 52;
            shadowYOffset = 38;

            m_spellLoop = 5;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // The stun sequence sets Stunned state, stops movement and locks facing. It holds the
            // StunStart frames for stunDuration, plays from the frame after StunStart through
            // StunEnd, and then returns to Idle with facing unlocked.
            LogicSet STUN_LS = new LogicSet(this.GetType().ToString()+":stunLS");
            LogicSet.Begin(STUN_LS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Stunned));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "StunStart", "StunStart" ));
            // stunDuration is read when this set is built, so a later change to it does not affect
            // this delay.
            LogicSet.Add(new DelayAction(stunDuration));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("StunStart") + 1, this.GetFrameFromLabel("StunEnd")));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.End();

            LogicBlock stunLB = new LogicBlock(m_rng);
            stunLB.AddLogicSet(STUN_LS, m_dodgeLogic);

            // Dodge has weight 0, so the custom stun sequence carries the whole block.
            SetStunResponseLB(stunLB, new int[] { 100, 00 });

            LogicBlock knockLB;
            knockLB = new LogicBlock(m_rng);
            knockLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic, m_dodgeMultiDashAttackLogic);
            SetKnockdownResponseLB(knockLB, new int[] { 10, 60, 30});

            LogicBlock cdLB;
            cdLB = new LogicBlock(m_rng);
            cdLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(cdLB, new int[] { 10, 10, 30, 50});

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetWanderRangeLogic(m_wanderLB, new int[] { 10, 00, 60, 30 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(
                                        m_idleLogic, 
                                        m_walkToMeleeLogic, m_walkToProjectileLogic,
                                        m_attackLogic, m_arrowLogic,
                                        m_dashAttackLogic, m_multiDashAttackLogic,
                                        m_dodgeLogic
                                        );
            // The eight weights match the eight sets in order: only arrow (25), dash (25),
            // multi-dash (35) and dodge (15) have weight at this range.
            SetProjectileRangeLogic(m_projectileLB, new int[] { 00, 00, 00, 00, 25, 25, 35, 15 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(
                                    m_idleLogic, 
                                    m_walkToMeleeLogic, m_walkToProjectileLogic,
                                    m_attackLogic, m_arrowLogic,
                                    m_dashAttackLogic, m_dodgeMultiDashAttackLogic,
                                    m_dodgeLogic
                                    );
            // Melee weights: walk-to-projectile 10, attack 25, arrow 15, dash 20, dodge-multi-dash
            // 5, dodge 25.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 00, 00, 10, 25, 15, 20, 5, 25});
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            // Runs after base spawn handling, so each spawn adds one random commander effect on
            // top of the normal spawn state.
            ApplyRandomCommanderEffect();
        }
        
    }
}
