/*
 * An enemy that stands back and calls artillery down on its current target, and otherwise idles,
 * walks or dodges. InitializeLogic assembles timed action lists: each "call" list locks the enemy
 * in an attack loop, shows a speech bubble, then passes an inner firing list to
 * RunArtilleryStrike. That firing list is stored and stepped by Update, not by the caller.
 * SpawnArtilleryReticle records the target's ground position and layer, so it must run before
 * FireArtilleryProjectileSmall or FireArtilleryProjectileMega, which read them. Each shell tweens
 * in over m_artilleryStrikeDelay, and a timed CreateExplosion call deals the damage. Dodge sets
 * isDodging; Update clears it once the dodge has covered m_dodgeDistance, and m_dodgeLogic waits
 * for that.
 */
using System;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using cs;

namespace Brawler2D
{
    public class Enemy_Artillerist_Basic : EnemyObj, IDodgableObj
    {
        /// <summary>
        /// Decision blocks built in InitializeLogic and disposed in Dispose; m_wanderLB is kept
        /// here too so Dispose can release it.
        /// </summary>
        protected LogicBlock m_meleeLB; 
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;

        /// <summary>
        /// Backing field for isDodging: Dodge sets it, and Update clears it once
        /// m_dodgeDistanceCounter reaches m_dodgeDistance; Reset also clears it.
        /// </summary>
        protected bool m_isDodging = false;
        /// <summary>
        /// Distance covered so far in the current dodge; Dodge zeroes it and Update adds each
        /// frame's movement.
        /// </summary>
        protected float m_dodgeDistanceCounter;

        /// <summary>
        /// Target's ground point (AbsPosition plus shadowOffset), overwritten by every
        /// SpawnArtilleryReticle call; shells and explosions land at this point plus their
        /// displacement.
        /// </summary>
        protected Vector2 m_artilleryTargetPos;
        /// <summary>
        /// Target layer plus 0.001; shells are drawn another 0.001 above it so they sort in front
        /// of the target.
        /// </summary>
        protected float m_artilleryTargetLayer;

        /// <summary>
        /// Bubble from the latest SpawnSpeechBubble; Update uses it to cut the bubble short if this
        /// enemy is knocked down or stunned.
        /// </summary>
        private BrawlerSpriteObj m_speechBubble;
        /// <summary>
        /// Firing list handed to RunArtilleryStrike; Update keeps stepping it while it is active.
        /// </summary>
        private LogicSet m_artilleryStrikeLS;
        private FMOD.Studio.EventInstance m_artilleryStrikeSFX;
        /// <summary>
        /// Static, so all artillerists share it: each reticle overwrites it, and disposing any
        /// instance stops whichever whistle was started last.
        /// </summary>
        private static FMOD.Studio.EventInstance m_artilleryStrikeWhistleSFX;

        #region Parameter Variables

        /// <summary>
        /// At 400 units per second, the 175-unit dodge lasts about 175 / 400 = 0.44 s.
        /// </summary>
        protected float m_dodgeSpeed = 400;
        protected float m_dodgeDistance = 175;

        /// <summary>
        /// The bubble lives for the sum of both chatter delays, 0.5 + 0.7 = 1.2 s, matching the
        /// span from bubble spawn to the call list's return to idle.
        /// </summary>
        protected float m_chatterStartDelay = 0.5f;
        protected float m_chatterEndDelay = 0.7f;
        /// <summary>
        /// Also the shell flight time and the explosion delay. Each reticle stays for
        /// m_chatterEndDelay plus this value, 0.7 + 1.1 = 1.8 s.
        /// </summary>
        protected float m_artilleryStrikeDelay = 1.1f;    // Delay before artillery strike (reticle length)
        /// <summary>
        /// Shell sprite scale, read only by FireArtilleryProjectileMega.
        /// </summary>
        protected float m_artilleryStrikeScale = 2;

        // Small strike
        private float m_artilleryStrikeSmallWidth = 100;

        // Wide strike
        private float m_artilleryStrikeLargeWidth = 225;
        /// <summary>
        /// Used as ±X and ±Y steps of a 3x3 grid: X in {-75, 0, 75} and Y in {-25, 0, 25}, nine
        /// shots in all.
        /// </summary>
        private Vector2 m_artilleryStrikeLargeSpaceWidth = new Vector2(75, 25);     // Distance from other line shots
        /// <summary>
        /// Nine shots, each followed by this delay, spread the volley over 9 × 0.025 = 0.225 s.
        /// </summary>
        private float m_artilleryStrikeLargeDelay = 0.025f;    // Delay between each fired projectile

        // Line strike
        private Vector2 m_artilleryStrikeLineSpaceWidth = new Vector2(75, 0);     // Distance from other line shots
        /// <summary>
        /// Five shots at i = -2..2 give X offsets of -150, -75, 0, 75 and 150, with 5 × 0.05 = 0.25
        /// s of delays.
        /// </summary>
        private float m_artilleryStrikeLineDelay = 0.05f;    // Delay between each fired projectile

        // Mega line strike
        private int m_artilleryStrikeMegaLineLength = 3;      // How long on each side from center
        private Vector2 m_artilleryStrikeMegaLineSpaceWidthX = new Vector2(75, 0);     // Distance from other line shots
        /// <summary>
        /// Vertical arm steps; for i ≠ 0 they give Y offsets from -150 to 150. The whole cross is 7
        /// + 6 = 13 shots.
        /// </summary>
        private Vector2 m_artilleryStrikeMegaLineSpaceWidthY = new Vector2(0, 50);     // Distance from other line shots
        /// <summary>
        /// One delay per step, 7 × 0.05 = 0.35 s in all.
        /// </summary>
        private float m_artilleryStrikeMegaLineDelay = 0.05f;    // Delay between each fired projectile

        #endregion
        #region Logic Set Variables

        /// <summary>
        /// The call lists are kept in fields so Dispose can free them; the inner firing lists are
        /// locals reached only through these.
        /// </summary>
        protected LogicSet m_callArtillerySmallLogic;
        protected LogicSet m_callArtilleryLargeLogic;
        protected LogicSet m_callArtilleryMegaLogic;
        protected LogicSet m_callArtilleryLineLogic;
        protected LogicSet m_callArtilleryMegaLineLogic;

        #endregion

        public Enemy_Artillerist_Basic(GameController game)
            : base(game, "Enemy_Artillerist_Basic")
        {
            Name = "Artillerist_Basic";
            m_objType = 15;

            this.m_hitEvent = "event:/Vocalizations/Enemies/Mobs/Artillerist/vox_enemy_artill_hit";
            this.m_killEvent = "event:/Vocalizations/Enemies/Mobs/Artillerist/vox_enemy_artill_killed";
        }

        #region Initialization Methods

        /// <summary>
        /// Runs base setup first and then overrides sizes and timings specific to this enemy;
        /// m_dodgeAnimationSpeed must be set here because the dodge list built in InitializeLogic
        /// reads it.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            this.shadowWidth = 30;
            this.collisionEllipseWidth = 30;
            this.shadowYOffset = 24;
            this.m_idleDuration = new Vector2(0.25f, 1.25f);
            this.m_dodgeAnimationSpeed = 30;
        }

        /// <summary>
        /// Builds every action list, then wires them into weighted decision blocks. The base call
        /// comes first because these lists reference base lists such as m_idleLogic, m_getUpLogic
        /// and m_walkToProjectileLogic.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // ##### Call Artillery Small Logic #####
            m_callArtillerySmallLogic = new LogicSet(this.GetType().ToString() + ":m_callArtillerySmallLogic");
            // Single-shot call: the reticle and the shot are added back to back with no delay, so
            // the shot lands on the position the reticle just captured. The shell still needs
            // m_artilleryStrikeDelay to arrive, because its tweens run on their own.
            LogicSet.Begin(m_callArtillerySmallLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Loops the attack animation between the two frame labels for as long as the enemy
            // stays in this list.
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, false));

            // Spawn speech bubble
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"));

            // Delay until telegraph
            LogicSet.Add(new DelayAction(m_chatterStartDelay));

            // Spawn reticle
            LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticle", new object[] { m_artilleryStrikeSmallWidth, new Vector2(0, 0) }));

            // Fire projectile after short delay
            LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileSmall", new object[] { new Vector2(0, 0) }));

            // Finish indicator
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            // Holds the attack pose after the indicator stops; 0.5 s before plus 0.7 s here
            // matches the speech bubble's 1.2 s lifetime.
            LogicSet.Add(new DelayAction(m_chatterEndDelay));

            // Callin animation
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // Returns to idle behaviour and then triggers the cooldown decision; the call, wide
            // and line lists all end this way.
            LogicSet.Add(new RunLogicSetAction(m_idleLogic));

            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();

            // ##### Call Artillery Large Logic #####
            LogicSet fireArtilleryLargeLogic = new LogicSet(this.GetType().ToString() + ":fireArtilleryLargeLogic");
            // Inner firing list for the wide strike: one 225-wide reticle at the target, then the
            // nine grid shots. The reticle captures the target position once, so all nine land
            // around that single point.
            LogicSet.Begin(fireArtilleryLargeLogic);

            // Spawn another reticle
            LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticle", new object[] { m_artilleryStrikeLargeWidth, new Vector2(0, 0) }));

            // Fire projectile after short delay
            int xSign;
            int ySign;
            // X is the outer loop, so shots go (-75,-25), (-75,0), (-75,25), (0,-25) and so on,
            // ending at (75,25).
            for (xSign = -1; xSign <= 1; xSign++)
            {
                for (ySign = -1; ySign <= 1; ySign++)
                {
                    LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileSmall", new object[] { new Vector2(m_artilleryStrikeLargeSpaceWidth.X * xSign, m_artilleryStrikeLargeSpaceWidth.Y * ySign) }));
                    LogicSet.Add(new DelayAction(m_artilleryStrikeLargeDelay));
                }
            }

            LogicSet.End();

            // ##### Actual Call Artillery Large Logic #####
            m_callArtilleryLargeLogic = new LogicSet(this.GetType().ToString() + ":m_callArtilleryLargeLogic");
            // Wrapper for the wide strike. It hands fireArtilleryLargeLogic to RunArtilleryStrike,
            // so the grid's own delays are stepped by Update rather than by this list.
            LogicSet.Begin(m_callArtilleryLargeLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, false));

            // Spawn speech bubble
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"));

            // Delay until telegraph
            LogicSet.Add(new DelayAction(m_chatterStartDelay));

            // Do artillery strike
            LogicSet.Add(new RunFunctionAction(this, "RunArtilleryStrike", new object[] { fireArtilleryLargeLogic }));

            // Finish indicator
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            LogicSet.Add(new DelayAction(m_chatterEndDelay));

            // Callin animation
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new RunLogicSetAction(m_idleLogic));

            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();

            // ##### Call Artillery Line Logic #####
            LogicSet fireArtilleryLineLogic = new LogicSet(this.GetType().ToString() + ":fireArtilleryLineLogic");
            // Inner firing list for the line strike. Each step calls SpawnArtilleryReticle again,
            // which re-reads the target, so a target moving during the 0.05 s gaps drags later
            // shots along with it.
            LogicSet.Begin(fireArtilleryLineLogic);

            // Fire projectile after short delay
            int i;
            for (i = -2; i <= 2; i++)
            {
                // Spawn reticle
                LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticle", new object[] { m_artilleryStrikeSmallWidth, m_artilleryStrikeLineSpaceWidth * i }));

                // Same displacement as the reticle just spawned, so each shell lands in its own
                // marker.
                LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileSmall", new object[] { m_artilleryStrikeLineSpaceWidth * i }));
                LogicSet.Add(new DelayAction(m_artilleryStrikeLineDelay));
            }

            LogicSet.End();

            // ##### Actual Call Artillery Line Logic #####
            m_callArtilleryLineLogic = new LogicSet(this.GetType().ToString() + ":m_callArtilleryLineLogic");
            // Wrapper for the line strike; same shape as the wide wrapper, differing only in the
            // inner list it passes.
            LogicSet.Begin(m_callArtilleryLineLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, false));

            // Spawn speech bubble
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"));

            // Delay until telegraph
            LogicSet.Add(new DelayAction(m_chatterStartDelay));

            // Do artillery strike
            LogicSet.Add(new RunFunctionAction(this, "RunArtilleryStrike", new object[] { fireArtilleryLineLogic }));

            // Finish indicator
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            LogicSet.Add(new DelayAction(m_chatterEndDelay));

            // Callin animation
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new RunLogicSetAction(m_idleLogic));

            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();

            // ##### Call Artillery Mega Line Logic #####
            LogicSet fireArtilleryMegaLineLogic = new LogicSet(this.GetType().ToString() + ":fireArtilleryMegaLineLogic");
            // Inner firing list for the mega line, a cross. Each step fires the horizontal point i
            // × (75, 0) and, except at the center, the vertical point i × (0, 50). For example, i
            // = 2 gives (150, 0) and (0, 100); skipping i = 0 stops the center from being hit
            // twice.
            LogicSet.Begin(fireArtilleryMegaLineLogic);

            // Fire projectile after short delay
            
            for (i = (m_artilleryStrikeMegaLineLength * -1); i <= m_artilleryStrikeMegaLineLength; i++)
            {
                // Spawn reticle
                LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticle", new object[] { m_artilleryStrikeSmallWidth, m_artilleryStrikeMegaLineSpaceWidthX * i }));

                LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileSmall", new object[] { m_artilleryStrikeMegaLineSpaceWidthX * i }));

                // Fire another line one directly upwards and downwards
                if (i != 0)
                {
                    // Spawn reticle
                    LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticle", new object[] { m_artilleryStrikeSmallWidth, m_artilleryStrikeMegaLineSpaceWidthY * i }));

                    LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileSmall", new object[] { m_artilleryStrikeMegaLineSpaceWidthY * i }));
                }

                // One delay per step, so the horizontal and vertical shots of a step land together
                // and the cross widens outward from -3 to 3.
                LogicSet.Add(new DelayAction(m_artilleryStrikeMegaLineDelay));
            }
            LogicSet.End();

            // ##### Actual Call Artillery Mega Line Logic #####
            m_callArtilleryMegaLineLogic = new LogicSet(this.GetType().ToString() + ":m_callArtilleryMegaLineLogic");
            // Wrapper for the mega line strike; same shape as the other wrappers.
            LogicSet.Begin(m_callArtilleryMegaLineLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd", true, false, false));

            // Spawn speech bubble
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"));

            // Delay until telegraph
            LogicSet.Add(new DelayAction(m_chatterStartDelay));

            // Do artillery strike
            LogicSet.Add(new RunFunctionAction(this, "RunArtilleryStrike", new object[] { fireArtilleryMegaLineLogic }));

            // Finish indicator
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            LogicSet.Add(new DelayAction(m_chatterEndDelay));

            // Callin animation
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new RunLogicSetAction(m_idleLogic));

            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();
            // ##### Dodge Logic #####

            if (m_dodgeLogic != null)
            {
                m_dodgeLogic.Clear();    // We don't want to dispose it here because we need to retain the animations it keeps!
                m_dodgeLogic = null;
            }

            // Replaces any dodge list set up earlier with this enemy's own version.
            m_dodgeLogic = new LogicSet(this.GetType().ToString() + ":m_dodgeLogic");
            LogicSet.Begin(m_dodgeLogic);
            // Reciprocal of m_dodgeAnimationSpeed, 1 / 30 with the value from InitializeData.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_dodgeAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

            // Dodge sound
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Roll/sfx_enemy_hoplite_dodge", this, false, false));

            LogicSet.Add(new RunFunctionAction(this, "Dodge"));
            // Blocks until isDodging reads 0, i.e. false, which Update sets once the dodge
            // distance is covered.
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // m_storedAnimSpeed is read when this action is built, so the dodge restores the value
            // it had during InitializeLogic, not whatever it is at dodge time.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0.0f));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();


            // ##### Knockdown Response Logic #####

            LogicBlock knockdownResponseLB = new LogicBlock(m_rng);
            // Each weight array has one entry per list in the same order, and each array sums to
            // 100; here a get-up dodge is nine times as likely as a plain get-up.
            knockdownResponseLB.AddLogicSet(new LogicSet[] { m_getUpLogic, m_getUpDodgeLogic });
            this.SetKnockdownResponseLB(knockdownResponseLB, new int[] { 10, 90 });

            // ##### Behaviour Decision Logic #####

            LogicBlock cooldownResponseLB = new LogicBlock(m_rng);
            cooldownResponseLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic });
            this.SetCooldownResponseLB(cooldownResponseLB, new int[] { 20, 55, 25 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic });
            this.SetWanderRangeLogic(m_wanderLB, new int[] { 15, 85 });

            m_projectileLB = new LogicBlock(m_rng);
            // At projectile range, the wide artillery call dominates with a weight of 70 out of
            // 100.
            m_projectileLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_callArtilleryLargeLogic });
            this.SetProjectileRangeLogic(m_projectileLB, new int[] { 5, 10, 15, 70 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_callArtilleryLargeLogic });
            // At melee range, idle has weight 0, so the enemy always walks, dodges or calls the
            // wide strike.
            this.SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 25, 35, 40 });
        }

        #endregion

        #region Action Methods

        /// <summary>
        /// Parameterless overload so m_dodgeLogic can call it by name through RunFunctionAction.
        /// </summary>
        public void Dodge()
        {
            Dodge(null);
        }

        /// <summary>
        /// The random or passed-in heading keeps only its Y part: X is forced to ±1 by the facing
        /// before normalizing, so the dodge always moves the way the enemy faces. For example,
        /// facing right with a Y of 0.5 gives (1, 0.5), which normalizes to about (0.894, 0.447),
        /// so HeadingX is 0.894 and HeadingY is -0.447 after the sign flip.
        /// </summary>
        public virtual void Dodge(Vector2? heading)
        {
            Vector2 dodgeHeading = new Vector2(cs.Blit.RNG.get(331).RandomFloat(-1, 1), cs.Blit.RNG.get(332).RandomFloat(-1, 1));
            this.Collidable = true;
            if (heading.HasValue)
            {
                dodgeHeading = heading.Value;
            }

            State = CharacterState.Dodging;

            // If they're facing right
            if (Flip == SpriteEffects.None)
            {
                dodgeHeading.X = 1.0f;
            }
            // If they're facing left
            else
            {
                dodgeHeading.X = -1.0f;
            }

            if (dodgeHeading != Vector2.Zero)
                dodgeHeading.Normalize();

            HeadingX = dodgeHeading.X;
            HeadingY = -dodgeHeading.Y;
            // Sets the backing speed directly; Update measures dodge distance from Heading and
            // CurrentSpeed.
            m_currentSpeed = m_dodgeSpeed;
            m_dodgeDistanceCounter = 0;
            isDodging = true;
            PlayAnimation("DodgeStart", "DodgeEnd", true, false);

            // HeadingX always has the facing's sign here, so this re-applies the current facing.
            if (HeadingX < 0)
            {
                Flip = SpriteEffects.FlipHorizontally;
            }
            else
            {
                Flip = SpriteEffects.None;
            }
        }

        /// <summary>
        /// Plays the call sound and attaches a bubble 50 units above this enemy. Both the stop
        /// tween's ID and the sprite's Tag are "ArtilleryStrike", so DestroySpeechBubble can cancel
        /// the pending stop and Update can recognise this bubble.
        /// </summary>
        public void SpawnSpeechBubble()
        {
            PlayVocals("event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_call", true);

            BrawlerSpriteObj speechGlyph = Game.SpriteManager.GetLayeredSprite("Artillery_SpeechBubbleBasic_Sprite");
            speechGlyph.target = this;
            speechGlyph.isPixelSprite = true;  
            speechGlyph.PlayAnimation(true, false);
            speechGlyph.Scale = new Vector2(2, 2);
            speechGlyph.targetOffsetY = -50;
            Tween.RunFunction(m_chatterStartDelay + m_chatterEndDelay, speechGlyph, "StopAnimation").ID = "ArtilleryStrike";
            speechGlyph.Tag = "ArtilleryStrike";

            this.m_speechBubble = speechGlyph;
        }

        /// <summary>
        /// Cancels the bubble's scheduled stop and stops it now. It expects m_speechBubble to be
        /// set; Update checks that before calling.
        /// </summary>
        public void DestroySpeechBubble()
        {
            Tween.StopAllContaining(m_speechBubble, "ArtilleryStrike", false);
            m_speechBubble.StopAnimation();
            m_speechBubble = null;
        }

        /// <summary>
        /// Captures the target's ground point and layer even when no reticle is drawn, so a
        /// following Fire call still aims at the new spot. A reticle is drawn unless the zone hooks
        /// projectiles to an existing nav mesh and the point lies outside its buffered area.
        /// </summary>
        public void SpawnArtilleryReticle(float reticleSize, Vector2 reticleDisplace)
        {
            
            CharacterObj target = this.getTarget(TargetType.CurrentTarget);
            m_artilleryTargetLayer = target.Layer + 0.001f;
            m_artilleryTargetPos = target.AbsPosition + target.shadowOffset;

            // Spawn artillery targeting reticle
            Vector2 projectilePos = m_artilleryTargetPos + reticleDisplace;
            ArenaZone currentZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMeshZone = currentZone.navMesh;
            if (!currentZone.hookProjectilesToNavMesh || navMeshZone == null || (currentZone.hookProjectilesToNavMesh && navMeshZone.BufferedContains(projectilePos)))
            {
                BrawlerSpriteObj reticleSprite = Game.SpriteManager.GetLayeredSprite("Artillery_Target2Red_Sprite");       // A colored sprite is assumed to be a gradient sprite
                reticleSprite.Layer = 0;
                reticleSprite.isPixelSprite = false;
                reticleSprite.lockLayer = true;

                reticleSprite.PlayAnimation(true, false);
                reticleSprite.Opacity = 0;
                reticleSprite.Position = m_artilleryTargetPos + reticleDisplace;
                m_artilleryStrikeWhistleSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_falling", reticleSprite, false, false);
                // Scales the sprite to reticleSize wide and reticleSize / 2.65 tall, a flattened
                // ground ellipse; the 225 wide strike gives about 225 × 84.9.
                reticleSprite.Scale = new Vector2(reticleSize / reticleSprite.SpriteBounds.Width, (reticleSize / 2.65f) / reticleSprite.SpriteBounds.Height);

                // Fades in over 0.1 s and removes the reticle after 0.7 + 1.1 = 1.8 s.
                Tween.To(reticleSprite, 0.1f, Tween.EaseNone, "Opacity", 1f);
                Tween.RunFunction(m_chatterEndDelay + m_artilleryStrikeDelay, reticleSprite, "StopAnimation");
            }
        }

        /// <summary>
        /// Applies the same nav mesh check as the reticle, at the landing point. Sets up a falling
        /// shell, a growing ground shadow and a delayed explosion, all timed to
        /// m_artilleryStrikeDelay so they coincide.
        /// </summary>
        public void FireArtilleryProjectileSmall(Vector2 reticleDisplace)
        {
            // Fire artillery projectile
            Vector2 projectilePos = m_artilleryTargetPos + reticleDisplace;
            ArenaZone currentZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMeshZone = currentZone.navMesh;
            if (!currentZone.hookProjectilesToNavMesh || navMeshZone == null || (currentZone.hookProjectilesToNavMesh && navMeshZone.BufferedContains(projectilePos)))
            {
                BrawlerSpriteObj projectileSprite = Game.SpriteManager.GetLayeredSprite("Projectile_ArtilleristLarge_Bullet");
                projectileSprite.PlayAnimation(true, false);
                projectileSprite.Scale = new Vector2(1, 1);
                projectileSprite.Layer = m_artilleryTargetLayer + 0.001f;
                projectileSprite.lockLayer = true;
                projectileSprite.isPixelSprite = true;
                projectileSprite.AnimationSpeed = 0.05f;
                // The start point is 4000 units out along the -60° direction from the target's
                // ground point, and it ignores reticleDisplace, so every shell in a volley starts
                // from one point and spreads to its own landing spot.
                Vector2 offset = CDGMath.AngleToVector(-60) * 4000;
                projectileSprite.Position = m_artilleryTargetPos + offset;

                // The "DoNotStop" ID marks these tweens apart from ones stopped by ID, such as the
                // "ArtilleryStrike" bubble tween.
                Tween.To(projectileSprite, m_artilleryStrikeDelay, Tween.EaseNone, "X", m_artilleryTargetPos.X + reticleDisplace.X, "Y", m_artilleryTargetPos.Y + reticleDisplace.Y).ID = "DoNotStop";
                Tween.AddEndHandlerToLastTween(projectileSprite, "StopAnimation");

                // The damage comes from this timed call, not from the shell sprite; the explosion
                // is 2.5 times normal size.
                Tween.RunFunction(m_artilleryStrikeDelay, this, "CreateExplosion", new Vector2(m_artilleryTargetPos.X + reticleDisplace.X, m_artilleryTargetPos.Y + reticleDisplace.Y), 2.5f).ID = "DoNotStop";

                BrawlerSpriteObj landingSprite = Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
                landingSprite.Layer = 0.001f;
                landingSprite.lockLayer = true;
                landingSprite.TextureColor = Color.Black;
                landingSprite.Opacity = 0.4f;

                landingSprite.PlayAnimation(true, false);
                landingSprite.Position = m_artilleryTargetPos + reticleDisplace;
                float size = 30;
                // The shadow's goal is 30 units wide and 30 / 2.65 units tall, times 1.75: about
                // 52.5 × 19.8. It grows from 10% of that while the shell falls.
                Vector2 goalScale = new Vector2(size / landingSprite.SpriteBounds.Width, (size / 2.65f) / landingSprite.SpriteBounds.Height) * 1.75f;
                landingSprite.Scale = goalScale * .1f;

                Tween.To(landingSprite, m_artilleryStrikeDelay, Tween.EaseNone, "ScaleX", goalScale.X, "ScaleY", goalScale.Y).ID = "DoNotStop";
                Tween.AddEndHandlerToLastTween(landingSprite, "StopAnimation");
            }
        }

        /// <summary>
        /// Same sequence as FireArtilleryProjectileSmall, but with a shell scaled by
        /// m_artilleryStrikeScale and a 3x explosion.
        /// </summary>
        public void FireArtilleryProjectileMega(Vector2 reticleDisplace)
        {
            // Fire artillery projectile
            Vector2 projectilePos = m_artilleryTargetPos + reticleDisplace;
            ArenaZone currentZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMeshZone = currentZone.navMesh;
            if (!currentZone.hookProjectilesToNavMesh || navMeshZone == null || (currentZone.hookProjectilesToNavMesh && navMeshZone.BufferedContains(projectilePos)))
            {
                BrawlerSpriteObj projectileSprite = Game.SpriteManager.GetLayeredSprite("Projectile_ArtilleristLarge_Bullet");
                projectileSprite.PlayAnimation(true, false);
                projectileSprite.Scale = new Vector2(m_artilleryStrikeScale, m_artilleryStrikeScale);
                projectileSprite.Layer = m_artilleryTargetLayer + 0.001f;
                projectileSprite.lockLayer = true;
                projectileSprite.isPixelSprite = true;
                projectileSprite.AnimationSpeed = 0.05f;
                Vector2 offset = CDGMath.AngleToVector(-60) * 4000;
                projectileSprite.Position = m_artilleryTargetPos + offset;

                Tween.To(projectileSprite, m_artilleryStrikeDelay, Tween.EaseNone, "X", m_artilleryTargetPos.X + reticleDisplace.X, "Y", m_artilleryTargetPos.Y + reticleDisplace.Y).ID = "DoNotStop";
                Tween.AddEndHandlerToLastTween(projectileSprite, "StopAnimation");

                Tween.RunFunction(m_artilleryStrikeDelay, this, "CreateExplosion", new Vector2(m_artilleryTargetPos.X + reticleDisplace.X, m_artilleryTargetPos.Y + reticleDisplace.Y), 3f).ID = "DoNotStop";

                BrawlerSpriteObj landingSprite = Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
                landingSprite.Layer = 0.001f;
                landingSprite.lockLayer = true;
                landingSprite.TextureColor = Color.Black;
                landingSprite.Opacity = 0.4f;

                landingSprite.PlayAnimation(true, false);
                landingSprite.Position = m_artilleryTargetPos + reticleDisplace;
                float size = 30;
                Vector2 goalScale = new Vector2(size / landingSprite.SpriteBounds.Width, (size / 2.65f) / landingSprite.SpriteBounds.Height) * 1.75f;
                landingSprite.Scale = goalScale * .1f;

                Tween.To(landingSprite, m_artilleryStrikeDelay, Tween.EaseNone, "ScaleX", goalScale.X, "ScaleY", goalScale.Y).ID = "DoNotStop";
                Tween.AddEndHandlerToLastTween(landingSprite, "StopAnimation");
            }
        }

        /// <summary>
        /// Re-checks the nav mesh at the moment of impact and then spawns the damaging explosion,
        /// owned by this enemy, with this enemy's damage. It also adds debris, a forced knockdown,
        /// screen shake and a sound.
        /// </summary>
        public void CreateExplosion(Vector2 pos, float scale)
        {
            ArenaZone currentZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMeshZone = currentZone.navMesh;
            if (!currentZone.hookProjectilesToNavMesh || navMeshZone == null || (currentZone.hookProjectilesToNavMesh && navMeshZone.BufferedContains(pos)))
            {
                ProjectileData data = new ProjectileData();
                data.SpriteName = "ArtilleristTriple_MineExplosion";
                data.canStun = true;
                data.destroyOnAnimationEnd = true;
                data.Scale = new Vector2(scale, scale);
                data.Damage = damage;
                data.checkForSameTypes = true;
                data.collidesWithCharacterTerrainBox = true;

                // The projectile object returned here is adjusted below, after it has been fired.
                ProjectileObj projectileSprite = Game.ProjectileManager.FireProjectile(data, this, false, null);

                projectileSprite.AnimationSpeed = 0.045454547f;        // fps to spf
                // The layer comes from the impact's Y position, so the blast depth-sorts with
                // characters standing at that height.
                projectileSprite.Layer = Game.ScreenManager.arenaScreen.getLayerValue(pos.Y);
                projectileSprite.lockLayer = true;
                projectileSprite.Position = pos;
                projectileSprite.PlayAnimation(false, false);

                this.RunShatterAnimation(projectileSprite);

                projectileSprite.forceKnockdown = true;
                projectileSprite.knockdownSpeedMod = 0.935f;
                projectileSprite.knockdownDistanceMod = 1.1f;

                // Shake screen
                (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.25f, new Vector2(2, 2));

                // Sound
                m_artilleryStrikeSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_strike", projectileSprite, false, false);
            }
        }

        /// <summary>
        /// Stores the list first so that Update can keep stepping it after Execute returns. The two
        /// NetScope blocks wrap only the Execute call; later steps run from Update outside them.
        /// </summary>
        public void RunArtilleryStrike(LogicSet ls)
        {
            m_artilleryStrikeLS = ls;
            using (new NetScope<Forced>())
            using (new NetScope<IgnoreParent>())
            {
                m_artilleryStrikeLS.Execute();
            }
        }

        /// <summary>
        /// Throws six random debris pieces from points inside the explosion sprite's bounds. Each
        /// one lands on its own random groundLevel within those bounds and bounces at 0.35.
        /// </summary>
        public void RunShatterAnimation(ProjectileObj targetObj)
        {
            CDGRect bound = targetObj.AbsSpriteBounds;
            int i;
            for (i = 1; i <= 6; i++)
            {
                BrawlerSpriteObj debrisObj = this.Game.SpriteManager.GetLayeredSprite("Debris_Piece" + cs.Blit.RNG.get(333).RandomInt(1, 6));
                debrisObj.Scale = new Vector2(1);
                debrisObj.applyBounce = true;
                debrisObj.Layer = this.AbsLayer + 0.0001f;
                debrisObj.disableAutoKill = true;
                // Negative Y acceleration sends pieces upward in screen space, between 450 and
                // 625.
                debrisObj.AccelerationY = cs.Blit.RNG.get(334).RandomInt(-625, -450);
                debrisObj.AccelerationX = cs.Blit.RNG.get(335).RandomInt(-115, 115);
                debrisObj.bounciness = 0.35f;
                debrisObj.Position = new Vector2(cs.Blit.RNG.get(336).RandomFloat(bound.Left, bound.Right), cs.Blit.RNG.get(337).RandomFloat(bound.Top, bound.Bottom));
                debrisObj.rotationSpeed = cs.Blit.RNG.get(338).RandomInt(100, 200);
                // Mirrors spin and drift for sprites that are not flipped, so the spread direction
                // depends on the sprite's Flip.
                if (debrisObj.Flip == SpriteEffects.None)
                {
                    debrisObj.rotationSpeed = -debrisObj.rotationSpeed;
                    debrisObj.AccelerationX = -debrisObj.AccelerationX;
                }
                debrisObj.groundLevel = cs.Blit.RNG.get(339).RandomFloat(bound.Top, bound.Bottom);
                // Fades each piece out over 0.25 s after a 1 s delay, then returns it to the
                // sprite manager through the end handler.
                Tween.To(debrisObj, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(this.Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, debrisObj);
            }
        }

        #endregion

        #region IDodgableObj Methods

        /// <summary>
        /// IDodgableObj flag; m_dodgeLogic polls it by name through PropertyValueReachedAction.
        /// </summary>
        public bool isDodging
        {
            get
            {
                return m_isDodging;
            }
            set
            {
                m_isDodging = value;
            }
        }

        #endregion

        public override void Update(float elapsedSeconds)
        {
            switch (State)
            {
                case CharacterState.Dodging:
                    // Same displacement as one frame of movement. At speed 400 and 1/60 s per
                    // frame, about 6.7 units are added each frame, so 175 units are reached after
                    // about 27 frames.
                    Vector2 distToAdd = Heading * CurrentSpeed * elapsedSeconds;

                    float incLength = Math.Abs(distToAdd.Length());
                    m_dodgeDistanceCounter += incLength;
                    if (m_dodgeDistanceCounter >= m_dodgeDistance)
                    {
                        // Only clears the flag; State remains Dodging until m_dodgeLogic notices
                        // and sets Idle.
                        isDodging = false;
                    }
                    break;
                case CharacterState.KnockedDown:
                case CharacterState.Stunned:
                    // If the enemy is interrupted mid-call, its bubble is removed now instead of
                    // waiting for its 1.2 s stop. The Tag and target checks make sure the bubble
                    // is this enemy's strike bubble.
                    if (m_speechBubble != null)
                    {
                        if (m_speechBubble.Tag == "ArtilleryStrike" && m_speechBubble.target == this)
                        {
                            this.DestroySpeechBubble();
                        }
                    }
                    break;
            }

            // Steps the detached firing list before the base update, so a strike goes on even when
            // this enemy's own lists have moved on.
            if (m_artilleryStrikeLS != null)
            {
                if (m_artilleryStrikeLS.IsActive)
                {
                    m_artilleryStrikeLS.Update(elapsedSeconds);
                }
            }
            base.Update(elapsedSeconds);
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            // Clears the dodge flag before the base reset, so a dodge cut short does not leave it
            // set.
            isDodging = false; 
            base.Reset(resetDeathState, stopAllTweens);
        }

        #region Dispose Method

        /// <summary>
        /// The IsDisposed guard makes repeat calls harmless. The inner firing lists are held only
        /// by the call lists and m_artilleryStrikeLS, so only that reference is dropped here.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                if (m_meleeLB != null)
                    m_meleeLB.Dispose();
                m_meleeLB = null;

                if (m_projectileLB != null)
                    m_projectileLB.Dispose();
                m_projectileLB = null;

                if (m_wanderLB != null)
                    m_wanderLB.Dispose();
                m_wanderLB = null;

                if (m_callArtillerySmallLogic != null)
                    m_callArtillerySmallLogic.Dispose();
                m_callArtillerySmallLogic = null;

                if (m_callArtilleryLargeLogic != null)
                    m_callArtilleryLargeLogic.Dispose();
                m_callArtilleryLargeLogic = null;

                if (m_callArtilleryMegaLogic != null)
                    m_callArtilleryMegaLogic.Dispose();
                m_callArtilleryMegaLogic = null;

                if (m_callArtilleryLineLogic != null)
                    m_callArtilleryLineLogic.Dispose();
                m_callArtilleryLineLogic = null;

                if (m_callArtilleryMegaLineLogic != null)
                    m_callArtilleryMegaLineLogic.Dispose();
                m_callArtilleryMegaLineLogic = null;

                m_speechBubble = null;
                m_artilleryStrikeLS = null;
                m_artilleryStrikeSFX = null;
                // Stops the shared static whistle immediately before clearing it.
                GameController.soundManager.StopEvent(m_artilleryStrikeWhistleSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_artilleryStrikeWhistleSFX = null;

                base.Dispose();
            }
        }

        #endregion
    }
}
