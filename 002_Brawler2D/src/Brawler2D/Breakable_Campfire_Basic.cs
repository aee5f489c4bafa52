/*
 * Campfire prop that goes out instead of breaking; it derives from EnemyObj directly and plays its
 * lit animation until knocked down. Knockdown clears status effects, stops actions and runs a
 * one-set logic block that slows the animation, sets the state to Idle, plays the off animation,
 * marks the fire destroyed and drops items, with no KillEnemy step. While m_destroyed is set,
 * CollisionResponse ignores contacts, and only a Reset with resetDeathState clears it.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Breakable_Campfire_Basic : EnemyObj
    {
        /// <summary>
        /// Set by DestroyCampfire inside the knockdown sequence; gates CollisionResponse.
        /// </summary>
        bool m_destroyed = false;
        /// <summary>
        /// Divisor for the animation speed once the fire is out: 8 gives 1/8 = 0.125, against the
        /// 0.5 set in the constructor.
        /// </summary>
        protected float m_smokeAnimationSpeed = 8F;

        public Breakable_Campfire_Basic(GameController game)
            : base(game, "Prop_Campfire_Container")
        {
            this.Name = "CampFire_Basic";
            m_objType = (int)EnemyType.Breakable_Campfire_Basic;

            this.ellipseCollidable = false;
            this.collidesWithCharacterTerrainBox = true;
            this.jumpable = true;
            this.killCountable = false;
            this.isNotEnemy = true;
            this.showHealthBar = false;
            this.hasShadow = false;
            this.rigidBody = true;
            this.spawnLimitCountable = false;

            this.AnimationSpeed = 0.5F;
            disableStatusEffects = true;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 30;
            collisionEllipseWidth = shadowWidth;

            shadowYOffset = 0;

            this.StopAnimation();
            // Starts the animation between the OnStart and OnEnd labels.
            this.PlayAnimation("OnStart", "OnEnd", true, false);
        }

        protected override void InitializeLogic()
        {
            LogicSet breakLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(breakLS);
            // Serial steps: slower animation, Idle rather than Dying, zero speed, the off
            // animation, then the destroyed flag and the item drop.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1F / m_smokeAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "OffStart", "OffEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DestroyCampfire"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DropItems", false), SequenceType.Serial);
            LogicSet.End();

            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(breakLS);
        }

        public override void Knockdown(IDamageObj attacker)
        {
            //disable all other actions and set state into death state
            this.RemoveAllStatusEffects(true);
            this.StopAllActions();
            // Weight 100 for the only set in the block.
            this.ExecuteLB(m_deathAnimationLB, new int[] { 100 });

            //disable collisions and hitboxes
            this.HitboxesCalculated = false;
            this.LockFlip = true;

            this.CurrentSpeed = 0;
            this.Acceleration = Vector2.Zero;
            this.isTargetable = false;
        }

        /// <summary>
        /// Same hit-record ageing as BreakableEnemyObj.Update: expired entries leave both parallel
        /// arrays and i steps back to recheck the shifted slot; base.Update is not called.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            //update damage objects currently hitting this prop
            for (int i = 0; i < m_hitDurationArray_count; ++i)
            {
                if ((m_hitDurationArray[i] -= elapsedSeconds) <= 0)
                {
                    //remove hit ref
                    m_hitArray_count--;
                    for (int r = i; r < m_hitArray_count; ++r) //shift array
                        m_hitArray[r] = m_hitArray[r + 1];
                    m_hitArray[m_hitArray_count] = null; //if reference type, release
                    //remove duration ref
                    m_hitDurationArray_count--;
                    for (int r = i; r < m_hitDurationArray_count; ++r) //shift array
                        m_hitDurationArray[r] = m_hitDurationArray[r + 1];
                    //decrement index
                    --i;
                }
            }

            if(m_currentLB != null && m_currentLB.IsActive)
                m_currentLB.Update(elapsedSeconds);

            UpdateColour(elapsedSeconds);
        }

        public void DestroyCampfire()
        {
            m_destroyed = true;
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
            // Once the fire is out, contacts get no collision response.
            if (m_destroyed)
                return;

            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            // Each reset shows frame 1 and leaves the prop untargetable; the destroyed flag clears
            // only when resetDeathState is true, so a reset without it keeps ignoring collisions.
            base.Reset(resetDeathState, stopAllTweens);

            this.StopAnimation();
            this.GoToFrame(1);

            isTargetable = false;

            if (resetDeathState)
            {
                m_destroyed = false;
            }
        }
    }
}
