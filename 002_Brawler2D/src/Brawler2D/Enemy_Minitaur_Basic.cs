/*
 * Defines an enemy that mixes a charging melee attack with bursts of projectiles, and becomes
 * stronger once its health drops low. InitializeData records its starting defenses.
 * InitializeLogic then builds timed action sequences and weights them into logic blocks for
 * cooldown, wander, projectile and melee range. On the master instance, ChooseLogic switches to
 * the enrage sequence once health falls below a fraction of the maximum. HitCharacter interrupts
 * running actions at that moment. Sequences call FireRandBullet, FireBullet and RunEnragedText by
 * name through RunFunctionAction, so those names and parameter lists must match the argument
 * arrays. The enraged flag then changes defenses, cooldown and melee range through property
 * overrides until Reset clears it.
 */
namespace Brawler2D
{
    using JalmeVik;
    using FMOD.Studio;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Collections.Generic;
    using Tweener;
    using Tweener.Ease;

    /// <summary>
    /// Enemy whose behaviour is driven by the logic blocks built in InitializeLogic. Every tuning
    /// field below is read when those sequences are built, so a subclass has to set them before
    /// InitializeLogic runs for a change to take effect. The enraged state adds buffs in
    /// ChooseLogic and Update and swaps values in the knockdownDefense, stunDefense, attackCooldown
    /// and meleeRange overrides. Reset undoes the state only when the death state is reset.
    /// </summary>
    public class Enemy_Minitaur_Basic : EnemyObj
    {
        /// <summary>
        /// Hit points of the shield applied during the enrage sequence. The shield step is only
        /// added to that sequence when this is above zero at the time InitializeLogic runs, and it
        /// is zero unless a subclass sets it.
        /// </summary>
        protected float m_summonShieldHP;
        /// <summary>
        /// Backing field for the enraged property. It is set to true by a ChangePropertyAction
        /// inside the enrage sequence, not directly by ChooseLogic, and is cleared in Reset.
        /// </summary>
        private bool m_enraged;
        /// <summary>
        /// Block holding only the enrage sequence. ChooseLogic runs it with a single weight of 100,
        /// so that sequence is always the one picked.
        /// </summary>
        private LogicBlock m_enrageLB;
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicSet m_attackLogic;
        protected LogicSet m_rageAttackLogic;
        protected LogicSet m_fireRandLogic;
        protected LogicSet m_walkToFiringPtLogic;
        protected LogicSet m_walkToSpreadFiringPtLogic;
        protected LogicSet m_fireSpreadLogic;
        /// <summary>
        /// When true at build time, each spread volley also fires a bullet with zero angle offset.
        /// With the default false, each volley is only the symmetric side bullets.
        /// </summary>
        protected bool m_middleShot;
        /// <summary>
        /// Copy of knockdownDefense taken in InitializeData. The dash sequences restore it after
        /// raising defense, and Reset writes it back.
        /// </summary>
        private byte m_storedKnockdownDefense;
        private byte m_storedStunDefense;
        /// <summary>
        /// FMOD event instance from the latest FireBullet call. Each shot overwrites it, and
        /// Dispose stops whichever instance is held.
        /// </summary>
        private EventInstance m_shotSFX;
        /// <summary>
        /// Multiplier on attackCooldown while enraged. For example, a base cooldown of 2 seconds
        /// becomes 1.5.
        /// </summary>
        protected float ENRAGE_CD_MOD = 0.75f;
        /// <summary>
        /// Fraction of MaxHealth below which the enemy enrages. With MaxHealth 1000 the threshold
        /// is 300, so the trigger needs CurrentHealth of 299 or lower because the comparison is
        /// strict.
        /// </summary>
        public float ENRAGE_HP_TRIGGER = 0.3f;
        /// <summary>
        /// Duration of the Invincible effect applied when enraging. A value of zero skips that
        /// effect entirely.
        /// </summary>
        protected float m_enrageInvulnDuration = 5.5f;
        protected ShieldRotationType shieldType = ShieldRotationType.Random;
        protected float m_attackExitDelay = 0.65f;
        protected float m_attackMoveDistance = 600f;
        protected float m_attackMoveSpeed = 675f;
        protected float m_attackTellDelay = 0.6f;
        protected Vector2 m_attackStartDelay = new Vector2(0f, 0.1f);
        protected float m_bulletDelay = 0.05f;
        protected float m_bulletSpeed = 400f;
        protected byte m_dashKnockdownDefense = 10;
        protected byte m_dashStunDefense = 10;
        /// <summary>
        /// Largest angle, in degrees, that a random-fire bullet may point away from horizontal
        /// before FireBullet pulls it back to this cap.
        /// </summary>
        protected float m_firingAngleRandomCap = 32f;
        /// <summary>
        /// Same cap as m_firingAngleRandomCap, used instead when FireBullet is called with
        /// spreadAngle true.
        /// </summary>
        protected float m_firingAngleSpreadCap = 30f;
        /// <summary>
        /// Half-width, in degrees, of the bands around +90 and -90 that NotWithinFiringRangeCheck
        /// treats as out of range.
        /// </summary>
        protected float m_firingCheckAngleCap = 30f;
        protected float m_firingCheckDistanceMin = 300f;
        protected Vector2 m_firingDistanceX = new Vector2(200f, 550f);
        protected Vector2 m_firingDistanceY = new Vector2(-80f, 80f);
        protected float m_firingDelay = 0.4f;
        /// <summary>
        /// Number of bullets in one random-fire burst. Each bullet adds two m_bulletDelay waits, so
        /// the default 16 bullets add 1.6 seconds of delay.
        /// </summary>
        protected int m_fireAmount = 0x10;
        /// <summary>
        /// Spread bound handed to FireRandBullet, which picks an offset from minus to plus this
        /// many degrees.
        /// </summary>
        protected int m_fireAngle = 4;
        protected float m_firingPostPause = 0.75f;
        protected float m_rageAttackExitDelay = 0.45f;
        protected float m_rageAttackMoveDistance = 450f;
        protected float m_rageAttackMoveSpeed = 600f;
        protected float m_rageAttackTellDelay = 0.6f;
        protected Vector2 m_rageAttackStartDelay = new Vector2(0f, 0.1f);
        protected float m_spreadBulletDelay = 0.075f;
        protected int m_spreadBulletSpeed = 350;
        protected float m_spreadFiringDelay = 0.4f;
        /// <summary>
        /// Number of volleys in one spread-fire sequence. Each volley waits m_spreadBulletDelay
        /// before and after firing.
        /// </summary>
        protected int m_spreadFireAmount = 0x10;
        /// <summary>
        /// The inner volley loop runs for k from 1 up to one less than this value, firing a pair at
        /// plus and minus k times m_spreadFireWidth. The default 2 gives one pair at plus and minus
        /// 18 degrees. A value of 1 or less gives no side bullets.
        /// </summary>
        protected int m_spreadFireSpread = 2;
        protected Vector2 m_spreadFiringDistanceX = new Vector2(100f, 300f);
        protected Vector2 m_spreadFiringDistanceY = new Vector2(-80f, 80f);
        protected float m_spreadFiringPostPause = 0.5f;
        protected int m_spreadFireWidth = 0x12;

        /// <summary>
        /// Sets the display name, object type, and the FMOD hit and kill vocalization events used
        /// by the base class.
        /// </summary>
        public Enemy_Minitaur_Basic(GameController game) : base(game, "Enemy_Minitaur_Basic")
        {
            this.Name = "Minitaur_Basic";
            this.m_objType = 0x13;
            this.m_hitEvent = "event:/Vocalizations/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_hit";
            this.m_killEvent = "event:/Vocalizations/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_killed";
            this.landSize = 2;
        }

        /// <summary>
        /// Picks the next behaviour, but only when BlitNet.Lobby.IsMaster is true; otherwise it
        /// does nothing. When health is below the enrage threshold and the enemy is not yet
        /// enraged, it runs the enrage block instead of the base choice. The enraged flag is only
        /// set once that sequence reaches its own step, not here.
        /// </summary>
        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (BlitNet.Lobby.IsMaster)
            {
                // The threshold is recomputed on every call, so a change to MaxHealth or
                // ENRAGE_HP_TRIGGER takes effect immediately. For example, 1000 × 0.3 gives 300.
                float num = this.MaxHealth * this.ENRAGE_HP_TRIGGER;
                if (this.CurrentHealth < num && !this.enraged)
                {
                    base.m_cooldownDebugCounter = 0f;
                    base.ExecuteLB(this.m_enrageLB, new int[] { 100 });
                    // Haste and PowerBoost are given an effectively permanent duration. Update
                    // reapplies them while enraged if they are lost.
                    this.ApplyStatusEffect(this, StatusEffect.Haste, 99999f, true);
                    this.ApplyStatusEffect(this, StatusEffect.PowerBoost, 99999f, true);
                    if (this.m_enrageInvulnDuration != 0f)
                    {
                        this.ApplyStatusEffect(this, StatusEffect.Invincible, this.m_enrageInvulnDuration, true);
                    }
                }
                else
                {
                    base.ChooseLogic(elapsedSeconds);
                }
            }
        }

        /// <summary>
        /// Draws the text "BRAKKA" above the enemy at the given height offset, scale and rotation.
        /// The rotation gets a random jitter of about ±5, the text is pushed 30 units to one side
        /// depending on facing, and a random ±10 horizontal jitter is added. Nothing in this class
        /// calls it.
        /// </summary>
        public void DisplayBrakkaText(float yOffset, float scale, float rotation)
        {
            BrawlerTextObj obj2 = base.Game.TextManager.DrawText(new Vector2(this.X, this.Y - yOffset), "BRAKKA", 0.5f, this.Layer + 0.001f);
            obj2.FontSize = 10f;
            obj2.Rotation = rotation;
            obj2.Rotation += cs.Blit.RNG.get(430).RandomInt(-5, 5);
            obj2.Scale = new Vector2(scale, scale);
            // With no flip the text moves left by 30, and when flipped it moves right by 30,
            // before the random horizontal jitter is applied.
            if (base.Flip == SpriteEffects.None)
            {
                obj2.X -= 30f;
            }
            else
            {
                obj2.X += 30f;
            }
            obj2.X += cs.Blit.RNG.get(0x1af).RandomInt(-10, 10);
        }

        /// <summary>
        /// Fires one projectile at the dummy target, offset by angleOffset degrees. It then limits
        /// how far the shot may point away from horizontal in the facing direction. The cap is
        /// m_firingAngleRandomCap (32), or m_firingAngleSpreadCap (30) when spreadAngle is true.
        /// The heading is rebuilt from the corrected orientation so movement matches the drawn
        /// rotation.
        /// </summary>
        public void FireBullet(int angleOffset, float speed, bool spreadAngle)
        {
            ProjectileData projectileProps = new ProjectileData
            {
                collidesWithCollHullTerrainBox = true,
                Damage = this.damage,
                DestroyOnCollision = true,
                Lifespan = 10f,
                Scale = new Vector2(2f, 2f),
                SourceAnchor = new Vector2(70f, -5f),
                Speed = new Vector2(speed, speed),
                AngleOffset = angleOffset,
                SpriteName = "Projectile_Minitaur_Bullet",
                canStun = true,
                hasShadow = true,
                shadowOffset = new Vector2(0f, this.shadowYOffset),
                TurnSpeed = 0f
            };
            // The projectile's orientation after this call is the starting point for the
            // correction below, read in degrees.
            ProjectileObj obj2 = base.Game.ProjectileManager.FireProjectile(projectileProps, this, false, base.getTarget(TargetType.DummyTarget));
            obj2.FollowOrientation = true;
            obj2.canReflect = true;
            obj2.destroyedByProjectiles = true;
            obj2.Layer = this.Layer + 0.001f;
            float f = MathHelper.ToDegrees(obj2.Orientation);
            // Removes the requested offset so the limit applies to the base aim. Unflipped, an
            // orientation of 60 with offset 10 gives 50.
            float num2 = f - angleOffset;
            if (base.Flip == SpriteEffects.FlipHorizontally)
            {
                // When facing left, the angle is mirrored so it measures deviation from 180
                // degrees. For example, 130 becomes 180 − 130 = 50, and −150 becomes −180 + 150 =
                // −30.
                num2 = f + angleOffset;
                if (num2 >= 0f)
                {
                    num2 = 180f - num2;
                }
                else
                {
                    num2 = -180f - num2;
                }
            }
            // Amount by which the base aim exceeds the cap. An aim of 50 with a cap of 32 gives
            // 18. When the aim is inside the cap this value is not applied.
            float OffsetBounds = Math.Abs(num2) - this.m_firingAngleRandomCap;
            float randomMaxOffset = this.m_firingAngleRandomCap;
            if (spreadAngle)
            {
                OffsetBounds = Math.Abs(num2) - this.m_firingAngleSpreadCap;
                randomMaxOffset = this.m_firingAngleSpreadCap;
            }
            // Unflipped, an aim of 50 pulls the orientation down by 18. So 60 with offset 10
            // becomes 42, which is the cap of 32 plus the offset. Flipped, the sign of the
            // correction is reversed: 130 becomes 148, which is 32 degrees from 180.
            if (base.Flip == SpriteEffects.None)
            {
                if (num2 > randomMaxOffset)
                {
                    f -= OffsetBounds;
                }
                else if (num2 < -randomMaxOffset)
                {
                    f += OffsetBounds;
                }
            }
            else if (num2 > randomMaxOffset)
            {
                f += OffsetBounds;
            }
            else if (num2 < -randomMaxOffset)
            {
                f -= OffsetBounds;
            }
            // Only the orientation and heading change here. Other projectile data set at fire
            // time, such as speed, is left as it was.
            obj2.Orientation = MathHelper.ToRadians(f);
            obj2.HeadingX = (float) Math.Cos((double) obj2.Orientation);
            obj2.HeadingY = (float) Math.Sin((double) obj2.Orientation);
            this.m_shotSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot", this, false, false);
        }

        /// <summary>
        /// Fires one bullet with a random whole-number offset between minus and plus the absolute
        /// value of randAngleOffset. It always uses the random-fire angle cap. Passing 4 gives
        /// offsets around −4 to 4.
        /// </summary>
        public void FireRandBullet(int randAngleOffset, float speed)
        {
            randAngleOffset = Math.Abs(randAngleOffset);
            this.FireBullet(cs.Blit.RNG.get(0x1ad).RandomInt((int) (randAngleOffset * -1), randAngleOffset), speed, false);
        }

        /// <summary>
        /// Sets up wet-run footstep sounds and water ripple callbacks on specific animation frames
        /// before loading base content. It then steps through the base loader and yields null once
        /// for each step it takes, so loading stays incremental.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            this.m_waterFrameSound = new FrameSound(this, new int[] { 0x12, 0x16 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet", false);
            this.m_waterFrameFunction = new FrameFunction(this, new int[] { 0x12, 0x16, 0x2f, 0x30 }, this, "RunWaterRippleEffect", new object[0]);
            IEnumerator<object> enumerator = base.LoadContent().GetEnumerator();
            while (enumerator.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Shows the localized "enraged" label attached to the enemy at its shadow offset, in
        /// orange with a black outline. The label starts at zero scale. Within 0.25 seconds it
        /// grows to full scale and moves its Y offset by 30. After a 0.5 second delay it moves by
        /// another 30. At 0.65 seconds it fades out over 0.1 seconds, so it is visible for about
        /// 0.75 seconds. The enrage sequence calls this by name.
        /// </summary>
        public void RunEnragedText()
        {
            int num = 30;
            BrawlerTextObj obj2 = base.Game.TextManager.DrawText(this.Position, "LOC_ID_STATUS_TEXTS_ENRAGED", 2f, 1f);
            obj2.targetOffset = this.shadowOffset;
            obj2.target = this;
            obj2.Opacity = 1f;
            obj2.ChangeFont("Banger35");
            obj2.FontSize = 9f;
            obj2.outlineColour = Color.Black;
            obj2.outlineWidth = 1;
            obj2.AlignText(JalmeVik.TextAlign.Center, JalmeVik.WidthAlign.Center, JalmeVik.HeightAlign.Center);
            obj2.TextureColor = Color.Orange;
            obj2.Scale = Vector2.Zero;
            Tweener.Tween.By(obj2, 0.25f, Expo.EaseOut, new object[] { "targetOffsetY", num });
            Tweener.Tween.By(obj2, 0.25f, Expo.EaseIn, new object[] { "delay", 0.5f, "targetOffsetY", num });
            Tweener.Tween.To(obj2, 0.25f, Expo.EaseOut, new object[] { "ScaleX", 1, "ScaleY", 1 });
            Tweener.Tween.To(obj2, 0.1f, Expo.EaseIn, new object[] { "delay", 0.65f, "Opacity", 0 });
        }

        /// <summary>
        /// Returns 0 when the current target is closer than m_firingCheckDistanceMin (300), or when
        /// the angle between the two shadow positions is strictly inside 60 to 120 or −120 to −60
        /// with the default 30 degree cap. Otherwise it returns −1, which includes having no
        /// current target.
        /// </summary>
        public sbyte NotWithinFiringRangeCheck()
        {
            if (this.currentTarget != null)
            {
                float degrees = CDGMath.AngleBetweenPts(this.currentTarget.shadowPosition, this.shadowPosition);
                float num2 = CDGMath.DistanceBetweenPts(this.currentTarget.shadowPosition, this.shadowPosition);
                if ((num2 < this.m_firingCheckDistanceMin) || (((degrees < (90f + this.m_firingCheckAngleCap)) && (degrees > (90f - this.m_firingCheckAngleCap))) || ((degrees > (-90f - this.m_firingCheckAngleCap)) && (degrees < (-90f + this.m_firingCheckAngleCap)))))
                {
                    return 0;
                }
            }
            return -1;
        }

        /// <summary>
        /// Runs after base.InitializeData so the stored defenses hold whatever values the base set.
        /// Those stored values are what the dash sequences and Reset later restore.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            this.shadowWidth = 85f;
            // The collision ellipse is kept the same width as the shadow.
            this.collisionEllipseWidth = this.shadowWidth;
            this.shadowYOffset = 35f;
            this.shadowXOffset = -5f;
            this.m_idleDuration = new Vector2(0.4f, 1.05f);
            this.m_attackRangeX = new Vector2(70f, 100f);
            this.m_attackRangeY = new Vector2(-30f, 30f);
            this.m_storedKnockdownDefense = this.knockdownDefense;
            this.m_storedStunDefense = this.stunDefense;
        }

        /// <summary>
        /// Builds each sequence between a Begin and End pair, then groups them into weighted
        /// blocks. Every argument, such as Speed, m_storedAnimSpeed, the delays and the stored
        /// defenses, is evaluated once here. Later changes to those fields do not alter sequences
        /// already built. The base sets m_idleLogic, m_walkToMeleeLogic and m_walkToProjectileLogic
        /// are assumed to exist by the time base.InitializeLogic returns.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();
            // Walks toward a point near the current target within m_firingDistanceX and
            // m_firingDistanceY, then returns to Idle. The spread variant below is the same but
            // uses the closer m_spreadFiringDistance ranges.
            JalmeVik.LogicSet.Begin(m_walkToFiringPtLogic = new JalmeVik.LogicSet(base.GetType().ToString() + ":m_walkToFiringPtLogic"));
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", this.Speed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, this.m_firingDistanceX, this.m_firingDistanceY, this.m_attemptDuration, this.m_rng, true, true, true, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.End();
            JalmeVik.LogicSet.Begin(m_walkToSpreadFiringPtLogic = new JalmeVik.LogicSet(base.GetType().ToString() + ":m_walkToSpreadFiringPtLogic"));
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", this.Speed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, this.m_spreadFiringDistanceX, this.m_spreadFiringDistanceY, this.m_attemptDuration, this.m_rng, true, true, true, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.End();
            // Dash attack. The tell delay is split in two halves of 0.3 seconds. The enemy faces
            // the target after the first half and locks its facing before the second, so the
            // charge direction is fixed just before it starts. While dashing, stun and knockdown
            // defense are raised and hits force knockdown. Both are restored before the sequence
            // returns to Idle and calls the cooldown.
            JalmeVik.LogicSet.Begin(this.m_attackLogic = new JalmeVik.LogicSet(base.GetType().ToString() + ":m_attackLogic"));
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 20f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_attackStartDelay), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash_prep", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_attackTellDelay / 2f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_blink", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_attackTellDelay / 2f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "stunDefense", this.m_dashStunDefense), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", this.m_dashKnockdownDefense), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.03333334f), JalmeVik.SequenceType.Serial);
            // The looping dash animation is added as Parallel rather than Serial, and the speed
            // and knockdown steps come right after it.
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", true, false, false), JalmeVik.SequenceType.Parallel);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", this.m_attackMoveSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f), JalmeVik.SequenceType.Serial);
            // The dash lasts distance divided by speed: 600 / 675, about 0.89 seconds, before
            // speed is set back to zero.
            JalmeVik.LogicSet.Add(new DelayAction(this.m_attackMoveDistance / this.m_attackMoveSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", this.m_storedAnimSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "stunDefense", this.m_storedStunDefense), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", this.m_storedKnockdownDefense), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_attackExitDelay), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new CallCooldownAction(this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.End();
            // Same structure as the dash attack, but with its own timing values. The dash lasts
            // 450 / 600 = 0.75 seconds and the exit delay is shorter. This is the sequence the
            // melee-range block uses.
            JalmeVik.LogicSet.Begin(this.m_rageAttackLogic = new JalmeVik.LogicSet(base.GetType().ToString() + ":m_rageAttackLogic"));
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 20f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_rageAttackStartDelay), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash_prep", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_rageAttackTellDelay / 2f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_blink", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_rageAttackTellDelay / 2f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "stunDefense", this.m_dashStunDefense), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", this.m_dashKnockdownDefense), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.03333334f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", true, false, false), JalmeVik.SequenceType.Parallel);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", this.m_rageAttackMoveSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_rageAttackMoveDistance / this.m_rageAttackMoveSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", this.m_storedAnimSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "stunDefense", this.m_storedStunDefense), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", this.m_storedKnockdownDefense), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_rageAttackExitDelay), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new CallCooldownAction(this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.End();
            // Random-fire burst. After the tell animation and a dummy-target update, facing is
            // locked. The loop adds m_fireAmount bullets, each wrapped in two m_bulletDelay waits,
            // with the loop animation alternating B for even indices and A for odd ones. Facing is
            // unlocked only after the post-fire pause.
            JalmeVik.LogicSet.Begin(this.m_fireRandLogic = new JalmeVik.LogicSet(base.GetType().ToString() + ":m_fireRandLogic"));
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(0.1f, 0.3f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 10f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot_prep", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack2TellStart", "Attack2TellEnd", false, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "UpdateDummyTarget", new object[0]), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_firingDelay), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.03333334f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_blink", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), JalmeVik.SequenceType.Serial);
            for (int i = 0; i < this.m_fireAmount; i++)
            {
                JalmeVik.LogicSet.Add(new DelayAction(this.m_bulletDelay), JalmeVik.SequenceType.Serial);
                if ((i % 2) == 0)
                {
                    JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopBStart", "Attack2LoopBEnd", true, false, false), JalmeVik.SequenceType.Serial);
                }
                else
                {
                    JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopAStart", "Attack2LoopAEnd", true, false, false), JalmeVik.SequenceType.Serial);
                }
                JalmeVik.LogicSet.Add(new RunFunctionAction(this, "FireRandBullet", new object[] { this.m_fireAngle, this.m_bulletSpeed }), JalmeVik.SequenceType.Serial);
                JalmeVik.LogicSet.Add(new DelayAction(this.m_bulletDelay), JalmeVik.SequenceType.Serial);
            }
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", this.m_storedAnimSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_firingPostPause), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new CallCooldownAction(this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.End();
            // Spread-fire burst. Each of m_spreadFireAmount volleys plays the shot event and
            // alternates the loop animation. It fires an optional middle bullet and then symmetric
            // pairs. Both m_middleShot and m_spreadFireSpread are read here at build time, not
            // when the volley fires.
            JalmeVik.LogicSet.Begin(this.m_fireSpreadLogic = new JalmeVik.LogicSet(base.GetType().ToString() + ":m_fireSpreadLogic"));
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 10f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot_prep", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack2TellStart", "Attack2TellEnd", false, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "UpdateDummyTarget", new object[0]), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_spreadFiringDelay), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.03333334f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_blink", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), JalmeVik.SequenceType.Serial);
            for (int j = 0; j < this.m_spreadFireAmount; j++)
            {
                JalmeVik.LogicSet.Add(new DelayAction(this.m_spreadBulletDelay), JalmeVik.SequenceType.Serial);
                JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot", this), JalmeVik.SequenceType.Serial);
                if ((j % 2) == 0)
                {
                    JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopBStart", "Attack2LoopBEnd", true, false, false), JalmeVik.SequenceType.Serial);
                }
                else
                {
                    JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopAStart", "Attack2LoopAEnd", true, false, false), JalmeVik.SequenceType.Serial);
                }
                if (this.m_middleShot)
                {
                    JalmeVik.LogicSet.Add(new RunFunctionAction(this, "FireBullet", new object[] { 0, this.m_spreadBulletSpeed, true }), JalmeVik.SequenceType.Serial);
                }
                for (int k = 1; k < this.m_spreadFireSpread; k++)
                {
                    // Pairs are fired at plus and minus k times m_spreadFireWidth. With width 18
                    // and k of 1, the offsets are 18 and −18.
                    JalmeVik.LogicSet.Add(new RunFunctionAction(this, "FireBullet", new object[] { k * this.m_spreadFireWidth, this.m_spreadBulletSpeed, true }), JalmeVik.SequenceType.Serial);
                    JalmeVik.LogicSet.Add(new RunFunctionAction(this, "FireBullet", new object[] { (k * this.m_spreadFireWidth) * -1, this.m_spreadBulletSpeed, true }), JalmeVik.SequenceType.Serial);
                }
                JalmeVik.LogicSet.Add(new DelayAction(this.m_spreadBulletDelay), JalmeVik.SequenceType.Serial);
            }
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", this.m_storedAnimSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(this.m_spreadFiringPostPause), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new CallCooldownAction(this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.End();
            // Enrage sequence. It locks facing, stops movement, and tints through originalColour.
            // It sets the enraged flag, shows the label, and optionally applies a shield. It then
            // plays the roar animations and returns to Idle. It does not call the cooldown action,
            // unlike the attack sequences.
            JalmeVik.LogicSet context = new JalmeVik.LogicSet(base.GetType().ToString() + ":enrageLogic");
            JalmeVik.LogicSet.Begin(context);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 20f), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "originalColour", Color.IndianRed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "enraged", true), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "RunEnragedText", new object[0]), JalmeVik.SequenceType.Serial);
            if (this.m_summonShieldHP > 0f)
            {
                JalmeVik.LogicSet.Add(new RunFunctionAction(this, "ApplyShield", new object[] { this.shieldType, this.m_summonShieldHP, true }), JalmeVik.SequenceType.Serial);
            }
            JalmeVik.LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_enrage", this), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "Attack1TellMid", "Attack1TellStart", false, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", this.m_storedAnimSpeed), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), JalmeVik.SequenceType.Serial);
            JalmeVik.LogicSet.End();
            this.m_enrageLB = new LogicBlock(this.m_rng);
            this.m_enrageLB.AddLogicSet(new JalmeVik.LogicSet[] { context });
            LogicBlock defLB = new LogicBlock(this.m_rng);
            // Blocks below pair sequences with weights given in the same order, each summing to
            // 100. This cooldown block picks idle 15 and walk-to-projectile 85, and never
            // walk-to-melee.
            defLB.AddLogicSet(new JalmeVik.LogicSet[] { this.m_idleLogic, this.m_walkToMeleeLogic, this.m_walkToProjectileLogic });
            base.SetCooldownResponseLB(defLB, new int[] { 15, 0, 0x55 });
            this.m_wanderLB = new LogicBlock(this.m_rng);
            // Wander range: idle 10 and walk-to-projectile 90. The two attack entries carry weight
            // 0 here.
            this.m_wanderLB.AddLogicSet(new JalmeVik.LogicSet[] { this.m_idleLogic, this.m_walkToMeleeLogic, this.m_walkToProjectileLogic, this.m_attackLogic, this.m_fireRandLogic });
            base.SetWanderRangeLogic(this.m_wanderLB, new int[] { 10, 0, 90, 0, 0 });
            this.m_projectileLB = new LogicBlock(this.m_rng);
            // Projectile range: idle 2, walk-to-projectile 8, dash 15 and random fire 75.
            this.m_projectileLB.AddLogicSet(new JalmeVik.LogicSet[] { this.m_idleLogic, this.m_walkToMeleeLogic, this.m_walkToProjectileLogic, this.m_attackLogic, this.m_fireRandLogic });
            base.SetProjectileRangeLogic(this.m_projectileLB, new int[] { 2, 0, 8, 15, 0x4b });
            this.m_meleeLB = new LogicBlock(this.m_rng);
            // Melee range uses the rage dash instead of the normal dash: walk-to-projectile 10 and
            // rage dash 90.
            this.m_meleeLB.AddLogicSet(new JalmeVik.LogicSet[] { this.m_idleLogic, this.m_walkToMeleeLogic, this.m_walkToProjectileLogic, this.m_rageAttackLogic, this.m_fireRandLogic });
            base.SetMeleeRangeLogic(this.m_meleeLB, new int[] { 0, 0, 10, 90, 0 });
        }

        /// <summary>
        /// Disposes each logic block and sequence once, guarded by IsDisposed, and nulls the
        /// references. It stops the last shot sound immediately before the base dispose runs.
        /// </summary>
        public override void Dispose()
        {
            if (!base.IsDisposed)
            {
                base.DisposeHelper(this.m_enrageLB);
                this.m_enrageLB = null;
                base.DisposeHelper(this.m_meleeLB);
                this.m_meleeLB = null;
                base.DisposeHelper(this.m_projectileLB);
                this.m_projectileLB = null;
                base.DisposeHelper(this.m_wanderLB);
                this.m_wanderLB = null;
                base.DisposeHelper(this.m_attackLogic);
                this.m_attackLogic = null;
                base.DisposeHelper(this.m_rageAttackLogic);
                this.m_rageAttackLogic = null;
                base.DisposeHelper(this.m_fireRandLogic);
                this.m_fireRandLogic = null;
                base.DisposeHelper(this.m_walkToFiringPtLogic);
                this.m_walkToFiringPtLogic = null;
                base.DisposeHelper(this.m_walkToSpreadFiringPtLogic);
                this.m_walkToSpreadFiringPtLogic = null;
                base.DisposeHelper(this.m_fireSpreadLogic);
                this.m_fireSpreadLogic = null;
                GameController.soundManager.StopEvent(this.m_shotSFX, STOP_MODE.IMMEDIATE);
                this.m_shotSFX = null;
                base.Dispose();
            }
        }

        /// <summary>
        /// The threshold is computed before the base hit is applied. If the hit drops health below
        /// it while the enemy is not enraged, is on the ground and is not knocked down, all running
        /// actions are stopped. That interrupts the current sequence, and the next ChooseLogic pass
        /// can then start the enrage block.
        /// </summary>
        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            if (this.NetAcceptHit(damageObj))
            {
                float num = this.MaxHealth * this.ENRAGE_HP_TRIGGER;
                base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
                if (((this.CurrentHealth < num) && !this.enraged) && (!this.inAir && (this.State != CharacterState.KnockedDown)))
                {
                    this.StopAllActions();
                }
            }
        }

        /// <summary>
        /// Defenses are restored from the stored copies on every reset, undoing any dash that was
        /// interrupted. The enraged state and the tint set by the enrage sequence are cleared only
        /// when resetDeathState is true.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            this.knockdownDefense = this.m_storedKnockdownDefense;
            this.stunDefense = this.m_storedStunDefense;
            if (resetDeathState)
            {
                this.enraged = false;
                this.originalColour = Color.White;
            }
            base.Reset(resetDeathState, stopAllTweens);
        }

        /// <summary>
        /// While enraged, Haste and PowerBoost are reapplied whenever either is missing. This runs
        /// before base.Update on each frame.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (this.enraged)
            {
                if (!this.hasStatusEffect(StatusEffect.Haste))
                {
                    this.ApplyStatusEffect(this, StatusEffect.Haste, 99999f, false);
                }
                if (!this.hasStatusEffect(StatusEffect.PowerBoost))
                {
                    this.ApplyStatusEffect(this, StatusEffect.PowerBoost, 99999f, false);
                }
            }
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// While enraged this always returns m_dashKnockdownDefense, whatever the stored or
        /// assigned value. The setter still writes the base value, which shows again once enraged
        /// is false.
        /// </summary>
        public override byte knockdownDefense
        {
            get
            {
                if (!this.enraged)
                {
                    return base.knockdownDefense;
                }
                return this.m_dashKnockdownDefense;
            }
            set
            {
                base.knockdownDefense = value;
            }
        }

        /// <summary>
        /// Works like knockdownDefense: while enraged it returns m_dashStunDefense, and assignments
        /// always go to the base value.
        /// </summary>
        public override byte stunDefense
        {
            get
            {
                if (!this.enraged)
                {
                    return base.stunDefense;
                }
                return this.m_dashStunDefense;
            }
            set
            {
                base.stunDefense = value;
            }
        }

        /// <summary>
        /// While enraged the base cooldown is scaled by ENRAGE_CD_MOD. The stored value is
        /// unchanged, so clearing enraged restores the full cooldown.
        /// </summary>
        public override float attackCooldown
        {
            get
            {
                if (!this.enraged)
                {
                    return base.attackCooldown;
                }
                return (base.attackCooldown * this.ENRAGE_CD_MOD);
            }
            set
            {
                base.attackCooldown = value;
            }
        }

        public bool enraged
        {
            get
            {
                return this.m_enraged;
            }
            set
            {
                this.m_enraged = value;
            }
        }

        /// <summary>
        /// While enraged this returns the projectile range plus 25 in place of the base melee
        /// range. For example, a projectileRange of 500 gives 525. Assignments always go to the
        /// base melee range.
        /// </summary>
        public override int meleeRange
        {
            get
            {
                if (!this.enraged)
                {
                    return base.meleeRange;
                }
                return (base.projectileRange + 0x19);
            }
            set
            {
                base.meleeRange = value;
            }
        }
    }
}
