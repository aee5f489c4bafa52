/*
 * Drives a sniper enemy that fades to near-invisibility and attacks by locking a reticle onto its
 * current target, then firing an instant laser that hits every player whose body hitbox crosses
 * the line. InitializeLogic builds the attack, mine, dodge and summon sequences as LogicSets that
 * call this class's public methods and properties by their string names. The attack runs
 * DisplayTargetReticle, StartReticleShrink, DisplayLaserLine, FireBullet and DestroyTargetReticle
 * in that order. Update moves the reticle while targetingPlayer is true and handles the opacity
 * fade, and Draw renders the laser warning line. LoadContent must run before any summon, because
 * it produces the prefab index that SummonMinions passes on.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using SpriteSystem2;

namespace Brawler2D
{
    /// <summary>
    /// The two Dodge overloads satisfy IDodgableObj. Several members (targetingPlayer,
    /// laserLineWidth, DisplayTargetReticle, FireBullet and others) are referenced by string name
    /// from logic actions and tweens, so renaming any of them breaks those sequences without a
    /// compile error.
    /// </summary>
    public class Enemy_Sniper_Basic : EnemyObj, IDodgableObj
    {
        #region Fields
        /// <summary>
        /// Reused as the damage source handed to HitCharacter for every player the laser hits;
        /// FireBullet refreshes its damage and position before each shot.
        /// </summary>
        ProjectileObj m_blankProjectileObj;

        /// <summary>
        /// Used both when the summon prefabs are generated in LoadContent and when they are spawned
        /// in SummonMinions.
        /// </summary>
        protected const int m_summonedEnemyLevelDifference = 5;
        protected LogicSet m_summonSupport;
        /// <summary>
        /// Index returned by GenerateRPEnemies in LoadContent; SummonMinions hands it back to the
        /// enemy manager to pick the prefab group.
        /// </summary>
        private int m_summonListIndex;

        protected float m_summonAnimationSpeed = 0.0625f;
        protected float m_summonTellDelay = 1f;
        protected float m_summonExitDelay = 2f;

        /// <summary>
        /// Seconds the summon LogicSet is put on cooldown after it runs once.
        /// </summary>
        protected float m_summonMoveCD = 45f;

        private const float MIN_SUMMON_DISTANCE = 300f;
        private const float MAX_SUMMON_DISTANCE = 300f;

        List<EnemyType> SUMMON_LIST = new List<EnemyType>() { EnemyType.Enemy_TimeBomb_Basic };
        /// <summary>
        /// Passed through the summon LogicSet into SummonMinions as its argument.
        /// </summary>
        float SQUAD_SUMMONAMT = 1.5f;

        private bool m_isDodging;
        /// <summary>
        /// Dodge movement in units per second; Update ends the dodge once m_dodgeDistance has been
        /// covered.
        /// </summary>
        protected float m_dodgeSpeed = 500;
        protected float m_dodgeDistance = 225;

        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicSet m_attackLS;

        protected LogicSet m_multiDodgeLogic;
        protected LogicSet m_mineAttackLogic;

        /// <summary>
        /// Timings, in seconds, for the attack sequence: tell, reticle shrink (also the time the
        /// reticle keeps chasing the target), laser warning, and recovery.
        /// </summary>
        protected float m_attackStartDelay = 1f;
        protected float m_reticleShrinkSpeed = 1.2f;
        protected float m_reticleScale = 1f;
        protected float m_attackExitDelay = 0.75f;
        protected float m_dodgeDistanceCounter = 0;
        /// <summary>
        /// Reticle travel speed in units per second while it chases the target.
        /// </summary>
        protected float m_recticleChaseSpeed = 255f;

        /// <summary>
        /// Fade time constant. Opacity drops by 1 / 0.15 ≈ 6.67 per second, so going from full
        /// opacity down to 0.05 takes about 0.14 seconds.
        /// </summary>
        protected float m_sniperFadeSpeed = 0.15f;
        /// <summary>
        /// Opacity floor while hidden. Draw also hides the HUD once opacity reaches this value.
        /// </summary>
        protected float m_sniperOpacity = 0.05f;
        public float sniperOpacity { get { return m_sniperOpacity; } }

        SpriteObj m_targetReticle;
        SpriteObj m_redDotReticle;

        /// <summary>
        /// Filled by FireBullet with each player whose body hitbox crosses the laser, at most once
        /// per player.
        /// </summary>
        List<PlayerClassObj> m_playersToHit;
        CDGRect m_debugFireCDGRect;
        float m_debugFireAngle;
        float m_debugFireCounter;
        
        /// <summary>
        /// Laser warning duration in seconds; DisplayLaserLine tweens the line width to zero over
        /// this time minus 0.05.
        /// </summary>
        protected float m_laserLineSpeed = 0.4f;
        /// <summary>
        /// Full laser width, used for the hit rectangle in FireBullet and as the outer band height
        /// in Draw.
        /// </summary>
        protected float m_laserLineWidth = 10;

        protected float m_mineAttackDelay = 0.35f;
        protected float m_mineLifeSpan = 15f;
        /// <summary>
        /// X and Y hold the minimum and maximum random drop distance for a thrown mine.
        /// </summary>
        protected Vector2 m_mineDistanceRandom = new Vector2(50f, 350f);
        protected float m_mineSpeed = 200;
        protected float m_mineExplosionSize = 4f;
        protected int m_mineAmount = 3;
        protected float m_mineTriggerDelay = 0.75f;
        protected float m_mineTriggerRadiusX = 75;

        /// <summary>
        /// True from the start of the attack until the shrink delay ends; only during that window
        /// does Update move the reticle toward the target.
        /// </summary>
        private bool m_targetingPlayer;
        protected int m_reticleNumber;

        protected Color m_reticleColour;
        bool m_displayLaserLine;
        float m_laserLineWidthCounter;
        /// <summary>
        /// Tweened by name from DisplayLaserLine, and read by Draw to size the inner bands of the
        /// warning line.
        /// </summary>
        public float laserLineWidth { get { return m_laserLineWidthCounter; } set { m_laserLineWidthCounter = value; } }

        /// <summary>
        /// Set by Reset so that the first default-state Update plays the invisibility sound, but
        /// only if the sniper is still above its hidden opacity.
        /// </summary>
        bool m_playInvisSound;

        #endregion

        #region Properties

        /// <summary>
        /// Toggled by name from the attack LogicSet, so the reticle chases only during the tell and
        /// shrink phases.
        /// </summary>
        public bool targetingPlayer
        {
            get { return m_targetingPlayer; }
            set { m_targetingPlayer = value; }
        }

        public bool isDodging
        {
            get { return m_isDodging; }
            set { m_isDodging = value; }
        }


        #endregion

        /// <summary>
        /// Sets the enemy's identity, its hit and kill sound events and its armor sound strength.
        /// Content and logic are prepared later, in LoadContent and the Initialize overrides.
        /// </summary>
        public Enemy_Sniper_Basic(GameController game)
            : base(game, "Enemy_Sniper_Basic")
        {
            Name = "Sniper_Basic";
            m_objType = (int)EnemyType.Enemy_Sniper_Basic;
            m_playersToHit = new List<PlayerClassObj>();
            m_reticleNumber = 1;
            m_reticleColour = Color.White;

            m_hitEvent = "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_hit";
            m_killEvent = "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_killed";

            armorSFXStrength = 1;
        }

        #region Content Loading
        /// <summary>
        /// Iterator that loads content in steps. Each yield return null hands control back to the
        /// caller between steps. The summon prefabs must be generated before base.LoadContent runs,
        /// and the blank projectile copies this enemy's stun and knockdown settings at this point.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_blankProjectileObj = new ProjectileObj("");
            m_blankProjectileObj.SourceObj = this;
            m_blankProjectileObj.canPush = true;
            m_blankProjectileObj.canStun = true;
            m_blankProjectileObj.forceKnockdown = true;
            m_blankProjectileObj.stunStr = stunStr;
            m_blankProjectileObj.knockdownStr = knockdownStr;
            m_blankProjectileObj.knockdownDistanceMod = knockdownDistanceMod;
            m_blankProjectileObj.knockdownSpeedMod = knockdownDistanceMod;

            foreach (object obj in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST))
                yield return null;

            // Stores the prefab index that SummonMinions later needs; summoning before this line
            // has run has no valid index.
            m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, m_summonedEnemyLevelDifference);

            foreach (object obj in base.LoadContent())
                yield return null;
        }
        #endregion

        #region Initialization
        protected override void InitializeData()
        {
            base.InitializeData();
            this.shadowWidth = 40;
            collisionEllipseWidth = this.shadowWidth;
            this.shadowYOffset = 20;
            // Hidden-state flag. The Dying branch in Update clears it once and sets opacity to 1,
            // and Reset turns it back on unless the death state is reset.
            this.disableBlinking = true;
            spawnAnimType = EnemySpawnAnimType.Teleport;

            displayArrowIndicator = false;
            m_idleDuration = new Vector2(0.2f, 0.9f);
            m_dodgeAnimationSpeed = 30f;
        }

        /// <summary>
        /// Builds every LogicSet and LogicBlock. In each LogicBlock the int array gives one weight
        /// per logic set, in order, and every array shown sums to 100. With the melee weights 0,
        /// 10, 65, 25, for example, the sniper never idles at melee range and dodges in 25 of 100
        /// picks.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            //Attack logic logic.
            m_attackLS = new LogicSet(this.GetType().ToString() + ":m_attackLS");
            // Attack sequence: face the target, lock flip and stop moving, show the reticle, let
            // it chase for 1 second plus the 1.2-second shrink, freeze it, show the laser for 0.4
            // seconds, then fire and remove the reticle. Movement stays locked for the 0.75-second
            // recovery before the sniper returns to Idle.
            LogicSet.Begin(m_attackLS);
                LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));

                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "targetingPlayer", true));
                LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));

                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_attack_prep", this));
                LogicSet.Add(new RunFunctionAction(this, "DisplayTargetReticle"));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false));
                LogicSet.Add(new DelayAction(m_attackStartDelay));
                LogicSet.Add(new RunFunctionAction(this, "StartReticleShrink"));
                LogicSet.Add(new DelayAction(m_reticleShrinkSpeed));

                // Turning targeting off here freezes the reticle, so the shot lands wherever the
                // reticle stopped and not on the target's current position.
                LogicSet.Add(new ChangePropertyAction(this, "targetingPlayer", false));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_attack_aim", this));
                LogicSet.Add(new RunFunctionAction(this, "DisplayLaserLine"));
                LogicSet.Add(new DelayAction(m_laserLineSpeed));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_attack", this));
                LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
                LogicSet.Add(new RunFunctionAction(this, "FireBullet"));
                LogicSet.Add(new RunFunctionAction(this, "DestroyTargetReticle"));

                LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false));
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
                LogicSet.Add(new DelayAction(m_attackExitDelay));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", false));

                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                // The tag identifies this set to the cooldown system, and the final
                // CallCooldownAction starts that cooldown once the attack has finished.
                m_attackLS.Tag = "Tag_CD_Attack_UNBREAKABLE";
                LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_summonSupport = new LogicSet(this.GetType().ToString() + ":m_summonSupport");
            LogicSet.Begin(m_summonSupport);
                LogicSet.Add(new RunFunctionAction(this, "SummonMinions", SQUAD_SUMMONAMT));
                // Puts the summon set itself on cooldown for m_summonMoveCD seconds, so it cannot
                // repeat until that time has passed.
                LogicSet.Add(new AddLSCooldownAction(
                    this, m_summonMoveCD, m_summonSupport));
                m_summonSupport.Tag = "Tag_CD_Summon";
                LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_mineAttackLogic = new LogicSet(this.GetType().ToString() + ":m_mineAttackLogic");
            LogicSet.Begin(m_mineAttackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                // Adds m_mineAmount (3) ThrowMine calls back to back with nothing between them, so
                // all three mines are thrown along the same heading, each with its own random
                // distance.
                for (int i = 0; i < m_mineAmount; i++)
                {
                    LogicSet.Add(new RunFunctionAction(this, "ThrowMine"));
                }

            LogicSet.End();

            m_multiDodgeLogic = new LogicSet(this.GetType().ToString() + ":m_multiDodgeLogic");
            LogicSet.Begin(m_multiDodgeLogic);
                // Chains dodge, mine volley and dodge into one sequence by running the existing
                // sets in turn.
                LogicSet.Add(new RunLogicSetAction(m_dodgeLogic));
                LogicSet.Add(new RunLogicSetAction(m_mineAttackLogic));
                LogicSet.Add(new RunLogicSetAction(m_dodgeLogic));
            LogicSet.End();

            LogicBlock getUpLB = new LogicBlock(m_rng);
            getUpLB.AddLogicSet(m_getUpLogic, m_dodgeLogic);
            // Weights 0 and 100: after a knockdown this always picks the dodge, never the plain
            // get-up.
            SetKnockdownResponseLB(getUpLB, 0, 100);

            LogicBlock m_cooldownLB = new LogicBlock(m_rng); //Create a LogicBlock to hold one of many free movement options!
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic);
            // While on cooldown the sniper idles in 25 of 100 picks and repositions in the other
            // 75.
            SetCooldownResponseLB(m_cooldownLB, 25, 75);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic, m_attackLS });
            // Weights for idle, repositioning and attack when the target is in wander range.
            SetWanderRangeLogic(m_wanderLB, new int[] { 10, 30, 60 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic, m_attackLS});
            // At projectile range the attack is picked 70 times in 100.
            SetProjectileRangeLogic(m_projectileLB, new int[] { 10, 20, 70 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic, m_attackLS, m_dodgeLogic, });
            // Four weights for four sets; the trailing comma in the array adds no element.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 10, 65, 25 });
        }

        /// <summary>
        /// Places a reticle sprite and a red dot sprite on the current target's position and keeps
        /// references to both, so that Update, StartReticleShrink, FireBullet and
        /// DestroyTargetReticle can use them. Nothing is created if there is no current target, and
        /// the later attack steps then do nothing.
        /// </summary>
        public void DisplayTargetReticle()
        {
            CharacterObj currentCharObj = getTarget(TargetType.CurrentTarget);
            if (currentCharObj != null)
            {
                BrawlerSpriteObj reticle = Game.SpriteManager.GetLayeredSprite("UI_EnemySniperReticle" + m_reticleNumber);
                reticle.Layer = 0.99f;
                reticle.isPixelSprite = false;
                reticle.lockLayer = true;
                reticle.PlayAnimation(true);
                reticle.Position = currentCharObj.AbsPosition;
                reticle.Scale = new Vector2(m_reticleScale, m_reticleScale);
                // The sprites are not removed automatically, so DestroyTargetReticle has to
                // deactivate them.
                reticle.disableAutoKill = true;
                // A very high turn speed makes TurnToFace in Update point the reticle at the
                // target almost instantly, so its chase path is close to a straight line.
                reticle.TurnSpeed = 10000f;
                reticle.TextureColor = m_reticleColour;

                m_targetReticle = reticle;

                BrawlerSpriteObj redDot = Game.SpriteManager.GetLayeredSprite("UI_EnemySniperRedDot");
                redDot.Layer = 1f;
                redDot.isPixelSprite = false;
                redDot.lockLayer = true;
                redDot.PlayAnimation(true);
                redDot.Position = currentCharObj.AbsPosition;
                redDot.Scale = new Vector2(.5f, .5f);
                redDot.disableAutoKill = true;

                m_redDotReticle = redDot;
            }
        }

        public void DisplayLaserLine()
        {
            m_displayLaserLine = true;
            laserLineWidth = m_laserLineWidth;
            // Narrows the line from full width to zero over 0.35 seconds, slightly shorter than
            // the 0.4-second delay before FireBullet turns the line off.
            Tween.To(this, m_laserLineSpeed - 0.05f, Tween.EaseNone, "laserLineWidth", 0).ID = "laserScale";
        }

        public void StartReticleShrink()
        {
            if (m_targetReticle != null)
            {
                // Scales the reticle down until it matches the red dot's width. For example, with
                // a red dot 32 wide, a reticle 128 wide and a current scale of 1, the target scale
                // is 0.25. The code reads m_redDotReticle without checking it, relying on
                // DisplayTargetReticle setting both sprites together.
                float targetScale = m_redDotReticle.SpriteBounds.Width / m_targetReticle.SpriteBounds.Width;
                targetScale *= m_targetReticle.ScaleX;
                Tween.To(m_targetReticle, m_reticleShrinkSpeed, Tween.EaseNone, 
                    "ScaleX", targetScale, "ScaleY", targetScale).ID = "reticleScale";
            }
        }

        /// <summary>
        /// Deactivates both sprites and drops the references. The shrink tween is stopped by its ID
        /// so it does not keep writing to a deactivated sprite. Calling this twice does nothing the
        /// second time.
        /// </summary>
        public void DestroyTargetReticle()
        {
            if (m_targetReticle != null)
            {
                m_targetReticle.Active = false;
                Tween.StopAllContaining(m_targetReticle, "reticleScale");
                m_targetReticle = null;
            }
            if (m_redDotReticle != null)
            {
                m_redDotReticle.Active = false;
                m_redDotReticle = null;
            }
        }

        public void Dodge()
        { this.Dodge(null); }

        /// <summary>
        /// Starts a dodge whose X component always comes from the facing, +1 when not flipped and
        /// -1 when flipped, so only Y comes from the random value or the supplied heading. For
        /// example, a heading of (0.3, 0.4) while unflipped becomes (1, 0.4), which normalizes to
        /// about (0.93, 0.37), and HeadingY is then -0.37.
        /// </summary>
        public virtual void Dodge(Vector2? heading)
        {
            Vector2 dodgeHeading = new Vector2(cs.Blit.RNG.get(433).RandomFloat(-1, 1), cs.Blit.RNG.get(434).RandomFloat(-1, 1)); //Create a random dodge direction.

            this.Collidable = true;

            if (heading.HasValue == true)
            {
                dodgeHeading = heading.Value;
            }

            this.State = CharacterState.Dodging;

            if (this.Flip == SpriteEffects.None)
            {
                dodgeHeading.X = 1;
            }
            else
            {
                dodgeHeading.X = -1;
            }

            if (dodgeHeading != Vector2.Zero)
            {
                dodgeHeading.Normalize();
            }

            this.HeadingX = dodgeHeading.X;
            // Y is negated when copied into the heading.
            this.HeadingY = -dodgeHeading.Y;
            this.m_currentSpeed = m_dodgeSpeed;
            m_dodgeDistanceCounter = 0;
            this.isDodging = true;

            this.PlayAnimation("DodgeStart", "DodgeEnd", true);

            if (this.HeadingX < 0)
            {
                this.Flip = SpriteEffects.FlipHorizontally;
            }
            else
            {
                this.Flip = SpriteEffects.None;
            }
        }

        /// <summary>
        /// Resolves the shot instantly against the frozen reticle. It collects every visible,
        /// living player that is neither dodging nor knocked down and whose body hitbox intersects
        /// the rotated laser rectangle, damages each of them once, and then spawns a fading smoke
        /// streak.
        /// </summary>
        public void FireBullet()
        {
            // No reticle means no target was found, or the attack was reset, so no shot is fired.
            if (m_targetReticle == null)
            { return; }

            m_displayLaserLine = false;
            m_playersToHit.Clear(); //Store all the players that were hit.

            Heading = new Vector2(m_targetReticle.X - X, m_targetReticle.Y - Y);
            // The angle is in degrees here; it is converted to radians only where it is stored for
            // the debug field.
            float rotation = CDGMath.VectorToAngle(new Vector2(HeadingX, HeadingY));

            // The rectangle starts at the sniper and runs 10000 units long. The rotation pivot (0,
            // half width) is its left-middle point, so it turns about the sniper's position to
            // point at the reticle.
            CDGRect laserLineCDGRect = new CDGRect(X, Y - m_laserLineWidth / 2, 10000, m_laserLineWidth);
            Vector2 point = new Vector2(0, m_laserLineWidth / 2);

            m_debugFireCDGRect = laserLineCDGRect;
            m_debugFireCounter = 0.15f;
            m_debugFireAngle = MathHelper.ToRadians(rotation);

            PlayerManager pManager = Game.PlayerManager; //Check all the players to see if any hitboxes intersect the laser line!
            for (int i = 0; i < pManager.activePlayerArray_count; i++)
            {
                PlayerObj player = pManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;

                if (playerClass.Visible == false || playerClass.IsKilled == true)
                { continue; }

                // Dodging and knocked-down players are not checked at all, so they avoid the shot.
                if (playerClass.State != CharacterState.Dodging && playerClass.State != CharacterState.KnockedDown)
                {
                    Hitbox[] hitBoxArray = playerClass.HitboxesArray;
                    for (int j = 0, jCount = playerClass.HitboxesCount; j < jCount; j++)
                    {
                        Hitbox playerHitBox = hitBoxArray[j];

                        if (playerHitBox.Type == SpriteSystem2.HitboxType.Body)
                        {
                            CDGRect playerHitboxRect = new CDGRect(playerHitBox.X, playerHitBox.Y, playerHitBox.Width, playerHitBox.Height);
                            Vector2 intersect = CDGMath.RotatedRectIntersectsMTD(laserLineCDGRect, rotation, point, playerHitboxRect, playerClass.Rotation, Vector2.Zero);
                            if (intersect != Vector2.Zero)
                            {
                                m_playersToHit.Add(playerClass);
                                // Stops after the first body hitbox that intersects, so a player
                                // with several overlapping hitboxes is added only once.
                                break;
                            }
                        }
                    }
                }
            }

            // Tracks the nearest hit player to set the streak length. If nobody is hit it stays at
            // float.MaxValue and the 1000 cap below applies.
            float closestTargetDist = float.MaxValue;

            m_blankProjectileObj.damage = damage;
            m_blankProjectileObj.Position = this.Position;
            foreach (PlayerClassObj target in m_playersToHit)
            {
                float dist = CDGMath.DistanceBetweenPts(this.AbsPosition, target.AbsPosition);
                if (dist < closestTargetDist)
                {
                    closestTargetDist = dist;
                }
                target.HitCharacter(m_blankProjectileObj, target.AbsPosition);
            }

            //Play laser
            BrawlerSpriteObj laserLine = Game.SpriteManager.GetLayeredSprite("Sniper_Smoke_Effect_01");
            // The streak is at most 1000 units long, ending at the nearest hit player when one is
            // closer.
            if (closestTargetDist > 1000)
                closestTargetDist = 1000;

            // Scales the smoke sprite so it spans the chosen distance and is 10 units tall. For
            // example, a 200-wide sprite with a nearest target 600 away gets ScaleX 3.
            laserLine.ScaleX = closestTargetDist / laserLine.Bounds.Width;
            laserLine.ScaleY = 10f / laserLine.Bounds.Height;

            // Starts the streak 65 units in front of the sniper along the firing angle.
            Vector2 laserPos = CDGMath.RotatedPoint(new Vector2(X + 65, Y), Position, rotation);
            laserLine.Position = laserPos;
            laserLine.Rotation = rotation;
            laserLine.disableAutoKill = true;
            laserLine.Layer = Layer;
            laserLine.Opacity = .7f;
            Tween.To(laserLine, 1f, Quad.EaseOut, "Opacity", 0);
            Tween.By(laserLine, 1f, Quad.EaseOut, "X", cs.Blit.RNG.get(436).RandomFloat(-10, -5));
            Tween.By(laserLine, 1f, Quad.EaseOut, "ScaleY", cs.Blit.RNG.get(437).RandomFloat(.1f, .3f),
                "ScaleX", cs.Blit.RNG.get(438).RandomFloat(.1f, .3f));
            // Destroys the streak after 1 second, when its fade, drift and growth tweens have all
            // run their course.
            Tween.RunFunction(1f, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, laserLine);
        }

        /// <summary>
        /// Spawns 15 debris sprites at random points inside the given projectile's bounds. Each has
        /// a random upward and sideways push, bounces on a random ground level within those bounds,
        /// spins, and is destroyed after its fade tween ends.
        /// </summary>
        public void RunShatterAnimation(ProjectileObj targetObj)
        {
            CDGRect objRect = targetObj.AbsSpriteBounds;

            for (int i = 1; i <= 15; i++)
            {
                BrawlerSpriteObj genericPiece = Game.SpriteManager.GetLayeredSprite("Debris_Piece" + cs.Blit.RNG.get(439).RandomInt(1, 6));
                genericPiece.Scale = new Vector2(1, 1);
                genericPiece.applyBounce = true;
                genericPiece.Layer = AbsLayer + .0001f;
                genericPiece.disableAutoKill = true;
                genericPiece.AccelerationY = cs.Blit.RNG.get(440).RandomInt(-575, -400);
                genericPiece.AccelerationX = cs.Blit.RNG.get(441).RandomInt(-175, 175);
                genericPiece.bounciness = 0.35f;
                genericPiece.Position = new Vector2(cs.Blit.RNG.get(442).RandomFloat(objRect.Left, objRect.Right), cs.Blit.RNG.get(443).RandomFloat(objRect.Top, objRect.Bottom));
                genericPiece.rotationSpeed = cs.Blit.RNG.get(444).RandomInt(100, 200);
                // AccelerationX is drawn from a symmetric range, so negating it for unflipped
                // pieces only mirrors the direction together with the spin.
                if (genericPiece.Flip == SpriteEffects.None)
                {
                    genericPiece.rotationSpeed = -genericPiece.rotationSpeed;
                    genericPiece.AccelerationX = -genericPiece.AccelerationX;
                }
                genericPiece.groundLevel = cs.Blit.RNG.get(445).RandomFloat(objRect.Top, objRect.Bottom);
                //Add a tween so the pieces fade out before they get removed.
                Tween.To(genericPiece, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, genericPiece);
            }
        }

        /// <summary>
        /// Throws one mine along the current Heading at a random distance. If the zone hooks
        /// projectiles to its navmesh, the landing point must lie inside the mesh; otherwise, or
        /// when there is no mesh, the first distance drawn is accepted.
        /// </summary>
        public void ThrowMine()
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_Mine_Sprite";
            projData.canStun = true;
            projData.Scale = new Vector2(2.5f, 2.5f);
            projData.Damage = damage;
            projData.checkForSameTypes = true;
            projData.collidesWithCharacterTerrainBox = false;
            projData.followOrientation = false;

            projData.hasShadow = true;
            projData.shadowOffset = new Vector2(0, 5);
            projData.followFlipOrientation = false;

            //Find a Suitable spot that is ON the map (turn off projectile collision and an off navmesh)
            float dropDist = cs.Blit.RNG.get(446).RandomFloat(m_mineDistanceRandom.X, m_mineDistanceRandom.Y);
            ArenaZone zone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj meshObj = zone.navMesh;
            int tries = 0;
            bool blewLids = false;
            // Up to 10 random distances are tried. If none lands on the mesh, no mine is thrown
            // and only a console message is written.
            while (blewLids == false && tries < 10)
            {
                tries++;
                Vector2 targetPos = this.Position + Heading * dropDist;
                if (zone.hookProjectilesToNavMesh == false || meshObj == null || (zone.hookProjectilesToNavMesh == true && meshObj.BufferedContains(targetPos) == true))
                {
                    blewLids = true;
                    break;
                }
                dropDist = cs.Blit.RNG.get(447).RandomFloat(m_mineDistanceRandom.X, m_mineDistanceRandom.Y);
            }
            
            if (blewLids == true)
            {
                // The mine is given the distance that passed the check as its jumpDistance before
                // CalculateFakeAccelerationY is called, so the order of these assignments matters.
                ProjectileObj mineProjObj = Game.ProjectileManager.FireProjectile(projData, this, false);
                mineProjObj.Heading = this.Heading;
                mineProjObj.AnimationSpeed = 0.05f;
                mineProjObj.CurrentSpeed = m_mineSpeed;
                mineProjObj.fakeWeighted = true;
                mineProjObj.jumpDistance = dropDist;
                mineProjObj.CalculateFakeAccelerationY();
                mineProjObj.LifeSpan = m_mineLifeSpan;
                mineProjObj.projectileType = ProjectileType.MineRadius_TriggerPlayer;
                mineProjObj.PlayAnimation("InAirStart", "InAirEnd", true);

                ProjectileData explProjData = new ProjectileData();
                explProjData.SpriteName = "Projectile_Grenade_Explosion";
                explProjData.canStun = true;
                explProjData.Scale = new Vector2(m_mineExplosionSize, m_mineExplosionSize);
                explProjData.Damage = damage;
                explProjData.checkForSameTypes = true;
                explProjData.destroyOnAnimationEnd = true;
                explProjData.collidesWithCharacterTerrainBox = true;

                // Attaches the explosion data (scaled 4x) with a 0.75-second trigger delay and a
                // trigger radius of 75 in X.
                mineProjObj.SetMineProjData(explProjData, m_mineTriggerDelay, m_mineTriggerRadiusX);

                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_throw", this, false);

            }
            else
            {
                Console.WriteLine("Could not drop mine.  Could not find suitable spot on navmesh.");
            }
        }

        /// <summary>
        /// The parameter hides the SQUAD_SUMMONAMT field; the value used is whatever the summon
        /// LogicSet passes in.
        /// </summary>
        public void SummonMinions(float SQUAD_SUMMONAMT)
        {
            Game.EnemyManager.SpawnRPEnemies(
            m_summonListIndex,				//Prefab information.
                this,						//Parent object to follow (optional).
                SQUAD_SUMMONAMT,						//possibleEnemyLevel
                m_summonedEnemyLevelDifference,		//maxPlayerDifference for leveling.
                new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE),	//Spawn Rect (Vector2).  Determines area objs will spawn.
                ShieldRotationType.Switch, 0, EnemySpawnAnimType.Summon, m_summonedEnemyLevelDifference);
        }

        #endregion

        #region Updating
        /// <summary>
        /// Runs base logic first, then per-state opacity handling, reticle chasing, and finally
        /// copies the opacity onto the shadow so it fades with the body.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            base.Update(elapsedSeconds);

            switch (this.State)
            {
                case CharacterState.Dodging:
                    // Adds the distance moved this frame to the dodge total. At 500 units per
                    // second and 1/60 of a second per frame that is about 8.3 per frame, so the
                    // 225-unit limit is reached after roughly 27 frames.
                    Vector2 distanceTravelled = this.Heading * this.CurrentSpeed * elapsedSeconds;
                    float distTravelledLength = Math.Abs(distanceTravelled.Length());
                    m_dodgeDistanceCounter += distTravelledLength;
                    if (m_dodgeDistanceCounter >= m_dodgeDistance)
                    {
                        isDodging = false;
                    }
                    break;
                // Runs once on death, making the sniper fully visible and re-enabling blinking.
                case CharacterState.Dying:
                    if (disableBlinking == true)
                    {
                        Opacity = 1f;
                        disableBlinking = false;
                    }
                    break;
                case CharacterState.KnockedDown:
                // Knocked-down and stunned snipers are kept fully visible for as long as they stay
                // in those states.
                case CharacterState.Stunned:
                    Opacity = 1f;
                    break;
                default:
                    if (this.Opacity > m_sniperOpacity)
                    {
                        // Fades toward the hidden opacity at a fixed rate. An overshoot below 0.05
                        // is clamped back up on the next frame.
                        this.Opacity -= (1 / m_sniperFadeSpeed) * elapsedSeconds;
                    }
                    else if (this.Opacity < m_sniperOpacity)
                    {
                        this.Opacity = m_sniperOpacity;
                    }

                    // Checked after this frame's fade step, so the sound plays only if the sniper
                    // was still visible at its first update after a Reset.
                    if (m_playInvisSound == true)
                    {
                        if (this.Opacity > m_sniperOpacity)
                        {
                            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_invis", this, false);
                        }
                        m_playInvisSound = false;
                    }

                    break;
            }

            // Moves the reticle only while targeting is on and it is more than 10 units from the
            // target. This leaves it stationary near the target, and the red dot is kept on top of
            // it.
            if (this.targetingPlayer == true && m_targetReticle != null && m_redDotReticle != null && CDGMath.DistanceBetweenPts(m_targetReticle.Position, currentTarget.Position) > 10)
            {
                CDGMath.TurnToFace(m_targetReticle, currentTarget.Position, elapsedSeconds);
                m_targetReticle.Position += m_targetReticle.Heading * m_recticleChaseSpeed * elapsedSeconds;
                m_redDotReticle.Position = m_targetReticle.Position;
            }

            m_shadowSprite.Opacity = this.Opacity;
        }

        /// <summary>
        /// Ignores hits that NetAcceptHit rejects. Otherwise it applies the hit and reveals the
        /// sniper fully, and the default branch in Update then fades it out again.
        /// </summary>
        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            if (NetAcceptHit(damageObj) == false)
                return;

            base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
            if (this.State != CharacterState.KnockedDown && this.State != CharacterState.Stunned && CurrentHealth > 0)
            {
                this.Opacity = 1f;
            }
        }

        #endregion

        #region Drawing
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            m_enemyHUD.Opacity = this.Opacity;
            // The enemy HUD follows the body's opacity and disappears entirely once the sniper is
            // at or below its hidden opacity.
            if (this.Opacity <= m_sniperOpacity)
            {
                m_enemyHUD.Opacity = 0;
            }

            base.Draw(camera, elapsedSeconds);

            if (m_displayLaserLine == true && m_targetReticle != null)
            {
                Vector2 point = new Vector2(0, 0.5f);

                // The warning line is drawn as four stacked bands, all starting at the sniper and
                // rotated toward the reticle: a full-width dark band, two lighter bands of the
                // animated width plus 6 and plus 4 (clamped to the full width), and a white core
                // of the animated width. At a width of 5 the bands are 10, 10, 9 and 5 tall; at 0
                // they are 10, 6, 4 and 0.
                Rectangle laserLineRect = new Rectangle((int)X, (int)Y, 10000, (int)m_laserLineWidth);

                float fireAngle = MathHelper.ToRadians(CDGMath.AngleBetweenPts(this.Position, m_targetReticle.Position));

                camera.Draw(GameController.GenericTexture, laserLineRect, null, new Color(151, 29, 17), fireAngle, point, SpriteEffects.None, 0);
                laserLineRect.Height = (int)MathHelper.Clamp(this.laserLineWidth + 6, 0, m_laserLineWidth);
                camera.Draw(GameController.GenericTexture, laserLineRect, null, new Color(150, 71, 63), fireAngle, point, SpriteEffects.None, 0);
                laserLineRect.Height = (int)MathHelper.Clamp(this.laserLineWidth + 4, 0, m_laserLineWidth);
                camera.Draw(GameController.GenericTexture, laserLineRect, null, new Color(200, 139, 133), fireAngle, point, SpriteEffects.None, 0);
                laserLineRect.Height = (int)this.laserLineWidth;
                camera.Draw(GameController.GenericTexture, laserLineRect, null, Color.White, fireAngle, point, SpriteEffects.None, 0);
            }
        }
        #endregion

        /// <summary>
        /// Keeps the current opacity across the base reset so that a sniper which is not reset from
        /// death stays hidden, with blinking disabled again. It also clears any reticles and laser
        /// line left over from an interrupted attack.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            m_playInvisSound = true;
            float currOpacity = Opacity;
            base.Reset(resetDeathState, stopAllTweens);
            targetingPlayer = false;

            DestroyTargetReticle();
            m_displayLaserLine = false;
            if (resetDeathState == false)
            {
                disableBlinking = true;
                Opacity = currOpacity;
            }
        }

        /// <summary>
        /// The IsDisposed guard makes repeat calls do nothing. Owned logic and lists are released
        /// before base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                DisposeHelper(m_summonSupport);
                m_summonSupport = null;
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;

                DisposeHelper(m_meleeLB);
                m_meleeLB = null;

                DisposeHelper(m_projectileLB);
                m_projectileLB = null;

                DisposeHelper(m_wanderLB);
                m_wanderLB = null;

                DisposeHelper(m_attackLS);
                m_attackLS = null;

                DisposeHelper(m_multiDodgeLogic);
                m_multiDodgeLogic = null;

                DisposeHelper(m_mineAttackLogic);
                m_mineAttackLogic = null;

                m_targetReticle = null;
                m_redDotReticle = null;

                for (int i = 0; i < m_playersToHit.Count; i++)
                {
                    m_playersToHit[i] = null;
                }
                m_playersToHit.Clear();
                m_playersToHit = null;

                DisposeHelper(m_blankProjectileObj);
                m_blankProjectileObj = null;

                base.Dispose();
            }
        }
    }
}
