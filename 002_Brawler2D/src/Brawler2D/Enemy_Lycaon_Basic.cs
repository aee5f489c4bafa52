/*
 * Defines a melee enemy that chooses among idling, walking, dodging, three swipe-combo attacks and
 * a chained leaping lunge through weighted logic blocks, one per range or situation.
 * InitializeLogic builds every action sequence once and hands the sets to the base class through
 * the Set...Logic calls. The sets then call back into public methods such as Dodge,
 * PushTowardsTarget, LungeAttack and PlaySlashSFX by name. Dodge and the lunge each raise a flag
 * (isDodging, isLunging) that a logic set waits on, and Update clears that flag once the dodge
 * distance is covered or the leap lands. In networked play only the lobby master rolls the lunge
 * and sends its landing spot, and other peers replay it after a sync step.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using JalmeVik;
using Tweener;

namespace Brawler2D
{
    /// <summary>
    /// The isDodging and isLunging properties are written by methods here and also named as strings
    /// in PropertyValueReachedAction steps, so renaming them breaks the logic sets without a
    /// compile error.
    /// </summary>
    public class Enemy_Lycaon_Basic : EnemyObj, IDodgableObj
    {
        /// <summary>
        /// Seconds over which each swipe's forward push of m_swipePushAmount (300) is spread by
        /// PushTowardsVector.
        /// </summary>
        private const float SWIPE_PUSH_DURATION = .1f;

        /// <summary>
        /// Weighted choosers built at the end of InitializeLogic; each receives the same eight
        /// logic sets in the same order, so the weight arrays line up by position.
        /// </summary>
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;
        protected LogicBlock m_knockdownLB;
        protected LogicSet m_swipeAttackStart;
        protected LogicSet m_swipeAttackCombo;

        /// <summary>
        /// Frame rate used for attack animations; the attack sets store its inverse, 1/27 ≈ 0.037,
        /// as AnimationSpeed.
        /// </summary>
        protected float m_attackAnimationSpeed = 27;
        //attack1
        protected float m_swipeAttackTellDelay = 0.35f;
        /// <summary>
        /// Swipe counts per attack: X drives m_attack1Logic, Y drives m_attack2Logic and Z drives
        /// m_attack3Logic. They are read as loop bounds only while InitializeLogic runs, so
        /// changing them later does not alter sets already built.
        /// </summary>
        protected Vector3 m_swipeAttackAmount = new Vector3(4, 4, 4);
        /// <summary>
        /// Push strength passed to PushTowardsTarget on every swipe.
        /// </summary>
        protected int m_swipePushAmount = 300;
        /// <summary>
        /// Two single-swipe sets that the attack loops alternate: even iterations use the first,
        /// odd iterations the second.
        /// </summary>
        protected LogicSet m_swipeAttack1;
        protected LogicSet m_swipeAttack2;
        /// <summary>
        /// Pause spent standing after the combo, before CallCooldownAction runs.
        /// </summary>
        protected float m_swipeAttackExitDelay = 0.35f;
        protected LogicSet m_attack1Logic;
        protected LogicSet m_attack2Logic;
        protected LogicSet m_attack3Logic;

        //lunge attack
        protected bool m_lungeRetarget = true;
        /// <summary>
        /// Seconds the leap tell loops before the first leap.
        /// </summary>
        protected float m_lungeDelay = .5f;
        /// <summary>
        /// Number of leaps chained inside one run of m_lungeAttackLogic; each leap waits for
        /// landing before the next begins.
        /// </summary>
        protected int m_lungeAmount = 2;
        private bool m_isLunging = false;
        /// <summary>
        /// Forward speed during a leap; calculateJumpAttackCurrentSpeed also returns it, so leap
        /// speed does not scale with jump distance.
        /// </summary>
        protected float m_lungeSpeed = 450;
        protected Vector2 m_lungeDistance = new Vector2(300, 300); // min, max
        protected LogicSet m_lungeAttackLogic;
        /// <summary>
        /// Set by LungeAttack or StartClientLungeAttack and cleared by Update on landing or by
        /// Reset; the lunge sequence blocks until it reads false.
        /// </summary>
        public bool isLunging
        {
            get { return m_isLunging; }
            set { m_isLunging = value; }
        }
		
        //dodge
        protected float m_dodgeSpeed = 500.0f;                  //the speed the object dodges must be greater than walk speed obviously
        protected float m_dodgeDistance = 250.0f;               //the distance the object dodges
        protected bool m_isDodging = false;                     //keeps track if the object is in his dodge stage (he is prone to attack if in that state)
        protected float m_dodgeDistanceCounter = 0.0f;          //keeps track of the distance travelled in the dodge
        /// <summary>
        /// Handle to the most recent slash sound started by PlaySlashSFX, kept so Dispose can stop
        /// it; each new slash overwrites it.
        /// </summary>
        private FMOD.Studio.EventInstance m_slashSFX;

        /// <summary>
        /// Raised by Dodge and cleared by Update once m_dodgeDistance is covered, or by Reset;
        /// m_dodgeLogic waits on it.
        /// </summary>
        public bool isDodging
        {
            get { return m_isDodging; }
            set { m_isDodging = value; }
        }

        /// <summary>
        /// Sets the display name, the object type id and the hit and kill sound events that the
        /// base class uses.
        /// </summary>
        public Enemy_Lycaon_Basic(GameController game) : base(game, "Enemy_Lycaon_Basic")
        {
            Name = "Lycaon_Basic";
            m_objType = 55;
            m_hitEvent = "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_hit";
            m_killEvent = "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_killed";
        }

        /// <summary>
        /// Base setup runs first, so the values below replace the base defaults.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 50;
            // The collision ellipse is kept as wide as the shadow (50).
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 25.0f;

            // Attack ranges stored as (min, max) pairs: 85 to 200 horizontally and -45 to 45
            // vertically.
            m_attackRangeX = new Vector2(85, 200);
            m_attackRangeY = new Vector2(-45, 45);

            // Dodge frame rate; m_dodgeLogic turns it into an AnimationSpeed of 1/30.
            m_dodgeAnimationSpeed = 30; //dodge
        }

        /// <summary>
        /// Builds all logic sets first, then the logic blocks that choose among them. The order
        /// matters because AddLogicSet and RunLogicSetAction receive set references at the moment
        /// they are called. So m_swipeAttack1 and m_swipeAttack2 must exist before the attack sets,
        /// and every set must exist before the blocks.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            //dodge logic
            if (m_dodgeLogic != null)
            {
                // Any existing dodge set is cleared and dropped, so this enemy's own dodge
                // sequence replaces it.
                m_dodgeLogic.Clear();
                m_dodgeLogic = null;
            }
            m_dodgeLogic = new LogicSet(this.GetType().ToString() + ":m_dodgeLogic");
            LogicSet.Begin(m_dodgeLogic);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1.0f / m_dodgeAnimationSpeed)), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(Brawler2D.GameController.soundManager, "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_dodge", this as IPositionalObj, false), SequenceType.Serial);
            // Dodge is called by name with no arguments, which the parameterless overload serves;
            // it starts the movement and sets isDodging.
            LogicSet.Add(new RunFunctionAction(this, "Dodge"), SequenceType.Serial);
            // Blocks until Update clears isDodging. LockFlip stays on until then, so the sprite
            // cannot turn mid-dodge.
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            // m_storedAnimSpeed is read now, while the action is built, so the speed restored is
            // whatever the field held during InitializeLogic.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            // Returns to Idle with zero speed, so the dodge movement stops once the set finishes.
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f), SequenceType.Serial);
            LogicSet.End();

            //swipe attack
            m_swipeAttack1 = new LogicSet(this.GetType().ToString() + ":m_swipeAttack1");
            LogicSet.Begin(m_swipeAttack1);
            // Each swipe faces the target again and locks facing. It then pushes toward the target
            // and starts its slash sound, and unlocks facing only after the animation.
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PushTowardsTarget", m_swipePushAmount), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_leap", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlaySlashSFX", "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_slash1"), SequenceType.Serial);
            // Plays to two frames before the Attack1ActionEnd label rather than to the label
            // itself.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionStart"), GetFrameFromLabel("Attack1ActionEnd") - 2), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.End();
            // Same as the first swipe, but with the second slash sound and the full Attack2 action
            // range.
            m_swipeAttack2 = new LogicSet(this.GetType().ToString() + ":m_swipeAttack2");
            LogicSet.Begin(m_swipeAttack2);
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PushTowardsTarget", m_swipePushAmount), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_leap", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlaySlashSFX", "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_slash2"), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack2ActionStart"), GetFrameFromLabel("Attack2ActionEnd")), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.End();

            // Walks into melee range, plays the tell, then runs m_swipeAttackAmount.X swipes; with
            // X = 4 the loop appends swipe1, swipe2, swipe1, swipe2.
            m_attack1Logic = new LogicSet(this.GetType().ToString() + ":m_attack1Logic");
            LogicSet.Begin(m_attack1Logic);
            LogicSet.Add(new RunLogicSetAction(m_walkToMeleeLogic), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1.0f / m_attackAnimationSpeed)), SequenceType.Serial); // 1.0f / gets actual speed attack
            LogicSet.Add(new PlayEventAction(Brawler2D.GameController.soundManager, "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_slash_prep", this as IPositionalObj, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd"), SequenceType.Serial);
            // The tell animation plus m_swipeAttackTellDelay (0.35 s) gives a pause before the
            // first swipe lands.
            LogicSet.Add(new DelayAction(m_swipeAttackTellDelay), SequenceType.Serial);
            for (int i = 0; i < m_swipeAttackAmount.X; i++)
            {
                if (i % 2 == 0) LogicSet.Add(new RunLogicSetAction(m_swipeAttack1), SequenceType.Serial);
                else LogicSet.Add(new RunLogicSetAction(m_swipeAttack2), SequenceType.Serial);
            }
            // Unwinds the attack in order: indicator off, stored animation speed, Idle, facing
            // unlocked, standing loop, exit delay, then the cooldown call.
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_swipeAttackExitDelay), SequenceType.Serial);
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();

            // Same sequence as m_attack1Logic, with the swipe count taken from
            // m_swipeAttackAmount.Y.
            m_attack2Logic = new LogicSet(this.GetType().ToString() + ":m_attack2Logic");
            LogicSet.Begin(m_attack2Logic);
            LogicSet.Add(new RunLogicSetAction(m_walkToMeleeLogic), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1.0f / m_attackAnimationSpeed)), SequenceType.Serial); // 1.0f / gets actual speed attack
            LogicSet.Add(new PlayEventAction(Brawler2D.GameController.soundManager, "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_slash_prep", this as IPositionalObj, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd"), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_swipeAttackTellDelay), SequenceType.Serial);
            for (int i = 0; i < m_swipeAttackAmount.Y; i++)
            {
                if (i % 2 == 0) LogicSet.Add(new RunLogicSetAction(m_swipeAttack1), SequenceType.Serial);
                else LogicSet.Add(new RunLogicSetAction(m_swipeAttack2), SequenceType.Serial);
            }
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_swipeAttackExitDelay), SequenceType.Serial);
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();

            // Same sequence again with Z swipes; here the prep sound goes through PlayVocals
            // instead of a positional PlayEventAction.
            m_attack3Logic = new LogicSet(this.GetType().ToString() + ":m_attack3Logic");
            LogicSet.Begin(m_attack3Logic);
            LogicSet.Add(new RunLogicSetAction(m_walkToMeleeLogic), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1.0f / m_attackAnimationSpeed)), SequenceType.Serial); // 1.0f / gets actual speed attack
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_slash_prep", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd"), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_swipeAttackTellDelay), SequenceType.Serial);
            for (int i = 0; i < m_swipeAttackAmount.Z; i++)
            {
                if (i % 2 == 0) LogicSet.Add(new RunLogicSetAction(m_swipeAttack1), SequenceType.Serial);
                else LogicSet.Add(new RunLogicSetAction(m_swipeAttack2), SequenceType.Serial);
            }
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_swipeAttackExitDelay), SequenceType.Serial);
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();

            //jump attack
            m_lungeAttackLogic = new LogicSet(this.GetType().ToString() + ":m_lungeAttackLogic");
            LogicSet.Begin(m_lungeAttackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_leap_prep", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "LeapTellLoopStart", "LeapTellLoopEnd", true), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_lungeDelay), SequenceType.Serial);
            for (int i = 0; i < m_lungeAmount; i++)
            {
                // m_lungeRetarget is read while the set is built, so each leap block either
                // includes the re-facing steps or does not. Facing is briefly unlocked to turn
                // toward the target, then locked again for the leap.
                if (m_lungeRetarget) //face current target
                {
                    LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
                    LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget), SequenceType.Serial);
                    LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
                }
                LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_leap", false), SequenceType.Serial);
                // LungeAttack acts only on the master, NetSyncAction aligns the peers, then
                // StartClientLungeAttack acts only on non-master peers. This way each peer starts
                // the leap through exactly one of the two calls.
                LogicSet.Add(new RunFunctionAction(this, "LungeAttack"), SequenceType.Serial);
                LogicSet.Add(new NetSyncAction(), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "StartClientLungeAttack"), SequenceType.Serial);
                // Waits for Update to clear isLunging, which happens once inAir is false.
                LogicSet.Add(new PropertyValueReachedAction(this, "isLunging", Convert.ToSingle(false)), SequenceType.Serial);
                LogicSet.Add(new PlayEventAction(Brawler2D.GameController.soundManager, "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_land", (this as IPositionalObj), false), SequenceType.Serial);
                // Speed is zeroed between leaps, so the next leap starts from a stop.
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            }
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "LeapLandStart", "LeapExitEnd", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            // The tag is set on the set itself, not added as an action, so its place among the Add
            // calls does not matter.
            m_lungeAttackLogic.Tag = "Tag_CD_Lunge_UNBREAKABLE";
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.End();
            #region Behaviour Flow

            //knockdown
            m_knockdownLB = new LogicBlock(m_rng);
            // Two knockdown responses, weighted 15 and 85 in the order they are added.
            m_knockdownLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            SetKnockdownResponseLB(m_knockdownLB, new int[2]
            {
                //GetUp, GetUpDodge
                15, 85
            });

            //Cooldown Logic Block
            m_cooldownLB = new LogicBlock(m_rng);
            // The eight sets are added in this order, so each weight array below maps by position,
            // and its last weight belongs to m_lungeAttackLogic.
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_attack1Logic, m_attack2Logic, m_attack3Logic, m_lungeAttackLogic);
            // After cooldown the weights sum to 100 with nothing on the three swipe attacks; dodge
            // (45) and lunge (35) take most of it.
            SetCooldownResponseLB(m_cooldownLB, new int[]
            {
                //idle0, walktomelee1, walktoprojectile2, dodge3, attack14, attack25, attack36, stance7
                10, 5, 5, 45, 0, 0, 0, 35
            });

            //Wander Logic Block
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_attack1Logic, m_attack2Logic, m_attack3Logic, m_lungeAttackLogic);
            // While wandering the swipe attacks again get zero weight, and lunge (40) and dodge
            // (35) lead, out of 100.
            SetWanderRangeLogic(m_wanderLB, new int[]
            {
                //idle0, walktomelee1, walktoprojectile2, dodge3, attack14, attack25, attack36, stance7
                5, 5, 15, 35, 0, 0, 0, 40
            });

            //Projectile Logic Block
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_attack1Logic, m_attack2Logic, m_attack3Logic, m_lungeAttackLogic);
            // At projectile range idle and dodge get no weight; the swipe attacks (25, 15, 15) and
            // lunge (35) make up 90 of 100.
            SetProjectileRangeLogic(m_projectileLB, new int[]
            {
                //idle0, walktomelee1, walktoprojectile2, dodge3, attack14, attack25, attack36, stance7
                0, 5, 5, 0, 25, 15, 15, 35
            });

            //Melee Logic Block
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_attack1Logic, m_attack2Logic, m_attack3Logic, m_lungeAttackLogic);
            // In melee range every set except idle has weight; the swipe attacks total 45 of 100,
            // dodge 20 and lunge 25.
            SetMeleeRangeLogic(m_meleeLB, new int[]
            {
                //idle0, walktomelee1, walktoprojectile2, dodge3, attack14, attack25, attack36, stance7
                0, 5, 5, 20, 10, 20, 15, 25
            });

            #endregion //behaviuor flow
        }

        /// <summary>
        /// Called by name from the swipe sets, and stores the returned event instance in
        /// m_slashSFX.
        /// </summary>
        public void PlaySlashSFX(string slashName)
        {
            m_slashSFX = Brawler2D.GameController.soundManager.PlayEvent(slashName, this as IPositionalObj, false);
        }

        /// <summary>
        /// Master-only start of a leap. It raises isLunging, sets the speed and rolls jumpDistance
        /// from the m_lungeDistance bounds cast to int. It then calls CalculateFakeAccelerationY
        /// and SendSyncAttackLandingSpot, in that order, once jumpDistance is set.
        /// </summary>
        public void LungeAttack()
        {
            if (!BlitNet.Lobby.IsMaster)
                return;
            isLunging = true;
            CurrentSpeed = m_lungeSpeed;
            jumpDistance = cs.Blit.RNG.get(423).RandomInt((int)m_lungeDistance.X, (int)m_lungeDistance.Y);
            CalculateFakeAccelerationY();

            SendSyncAttackLandingSpot();
        }

        /// <summary>
        /// Non-master counterpart of LungeAttack: it raises isLunging so Update and the waiting set
        /// treat the peer as leaping, then calls consumeJumpAttackInfo.
        /// </summary>
        public void StartClientLungeAttack()
        {
            if (BlitNet.Lobby.IsMaster)
                return;

            isLunging = true;
            consumeJumpAttackInfo();
        }

        /// <summary>
        /// Ignores the given jump distance and returns m_lungeSpeed (450).
        /// </summary>
        public override float calculateJumpAttackCurrentSpeed(float OriginalJumpDistance)
        {
            return m_lungeSpeed;
        }

        /// <summary>
        /// Parameterless overload for the by-name call in m_dodgeLogic; it forwards null, so the
        /// random heading is kept.
        /// </summary>
        public void Dodge()
        {
            Dodge(null);
        }
        public virtual void Dodge(Vector2? heading = null)
        {
            // Both random components are rolled even when a heading is supplied, so these RNG
            // calls happen on every dodge.
            Vector2 mHeading = new Vector2(cs.Blit.RNG.get(424).RandomFloat(-1, 1), cs.Blit.RNG.get(425).RandomFloat(-1, 1)); //random heading

            this.Collidable = true; //turn on collision

            if (heading != null)
            {
                mHeading = (Vector2)heading;
            }

            this.State = CharacterState.Dodging;

            // The X component, random or supplied, is replaced by ±1 from the current facing, so
            // only Y stays free. For example, facing right with Y = 0.5 gives (1, 0.5), which
            // normalizes to about (0.894, 0.447) and gives a HeadingY of -0.447.
            if (this.Flip == SpriteEffects.None)
                mHeading.X = 1;
            else
                mHeading.X = -1;

            // Guards Normalize against a zero vector; with X just set to ±1, the vector cannot be
            // zero here.
            if (mHeading != Vector2.Zero)
                mHeading.Normalize();

            base.HeadingX = mHeading.X;
            base.HeadingY = -mHeading.Y;

            // Writes the field directly with m_dodgeSpeed (500); at that speed the 250 dodge
            // distance takes about 0.5 s.
            m_currentSpeed = m_dodgeSpeed;

            m_dodgeDistanceCounter = 0; //reset the dodge distance counter
            isDodging = true; //begin the dodging state

            PlayAnimation("DodgeStart", "DodgeEnd", true);

            // Facing is derived again from the horizontal heading, which was itself taken from the
            // facing above.
            if (HeadingX < 0)
                Flip = SpriteEffects.FlipHorizontally;
            else
                Flip = SpriteEffects.None;
        }

        /// <summary>
        /// Does nothing without a current target; otherwise it pushes along the vector from this
        /// position to the target, by pushAmount, over SWIPE_PUSH_DURATION.
        /// </summary>
        public void PushTowardsTarget(int pushAmount)
        {
            if (currentTarget != null)
            {
                Vector2 vectorBetween = CDGMath.VectorBetweenPts(this.Position, currentTarget.Position);
                PushTowardsVector(vectorBetween, pushAmount, SWIPE_PUSH_DURATION);
            }
        }

        /// <summary>
        /// Runs the dodge and lunge per-frame checks first; base.Update is called afterward in
        /// every state.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            switch (State)
            {
                case CharacterState.Dodging:
                    {
                        // Distance is estimated from heading, speed and frame time rather than
                        // measured from position. At speed 500 with 1/60 s frames each frame adds
                        // about 8.3, so isDodging clears after 30 frames when the heading is unit
                        // length.
                        Vector2 displacementVector = base.Heading * CurrentSpeed * elapsedSeconds;
                        float distanceMoved = Math.Abs(displacementVector.Length());
                        m_dodgeDistanceCounter += distanceMoved;
                        if (m_dodgeDistanceCounter >= m_dodgeDistance) //if the counter hits the end of the distance it needs to dodge
                        {
                            isDodging = false; //stop dodging state
                        }
                        break;
                    }
                case CharacterState.Attacking:
                    {
                        if (isLunging)
                        {
                            if (inAir)
                            {
                                // Negative fakeAccelerationY picks the rising loop and positive
                                // picks the falling loop; exactly zero leaves the animation
                                // unchanged.
                                if (fakeAccelerationY < 0)
                                {
                                    // The loop restarts only when neither the start nor the end
                                    // index already matches its label, so it is not restarted
                                    // every frame.
                                    if (startingIndex != GetFrameFromLabel("LeapRisingStart") && endingIndex != GetFrameFromLabel("LeapRisingEnd"))
                                        PlayAnimation("LeapRisingStart", "LeapRisingEnd", true);
                                }
                                else if (fakeAccelerationY > 0)
                                {
                                    if (startingIndex != GetFrameFromLabel("LeapFallingStart") && endingIndex != GetFrameFromLabel("LeapFallingEnd"))
                                        PlayAnimation("LeapFallingStart", "LeapFallingEnd", true);
                                }
                            }
                            else
                            {
                                // Landing ends the lunge and releases the
                                // PropertyValueReachedAction waiting in m_lungeAttackLogic.
                                isLunging = false;
                            }
                        }
                        break;
                    }
            }
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Clears both movement flags before the base reset, so neither Update branch nor a waiting
        /// set keeps treating the enemy as dodging or lunging.
        /// </summary>
        public override void Reset(bool resetDeathState = true, bool stopAllTweens = false)
        {
            isDodging = false;
            isLunging = false;
            base.Reset(resetDeathState, false);
        }

        /// <summary>
        /// The IsDisposed check makes a second call do nothing. Each logic block and set is
        /// disposed and nulled and the slash sound is stopped, with base.Dispose running last.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                DisposeHelper(m_meleeLB);   //dispose of logicblocks
                m_meleeLB = null;
                DisposeHelper(m_projectileLB);
                m_projectileLB = null;
                DisposeHelper(m_wanderLB);
                m_wanderLB = null;
                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;
                DisposeHelper(m_knockdownLB);
                m_knockdownLB = null;
                DisposeHelper(m_swipeAttackStart);
                m_swipeAttackStart = null;
                DisposeHelper(m_swipeAttackCombo);
                m_swipeAttackCombo = null;
                DisposeHelper(m_swipeAttack1);
                m_swipeAttack1 = null;
                DisposeHelper(m_swipeAttack2);
                m_swipeAttack2 = null;
                DisposeHelper(m_attack1Logic);
                m_attack1Logic = null;
                DisposeHelper(m_attack2Logic);
                m_attack2Logic = null;
                DisposeHelper(m_attack3Logic);
                m_attack3Logic = null;
                DisposeHelper(m_lungeAttackLogic);
                m_lungeAttackLogic = null;

                // FMOD's IMMEDIATE mode cuts the last slash sound at once instead of letting it
                // fade out.
                Brawler2D.GameController.soundManager.StopEvent(m_slashSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_slashSFX = null;

                base.Dispose();
            }

        }
    }
}
