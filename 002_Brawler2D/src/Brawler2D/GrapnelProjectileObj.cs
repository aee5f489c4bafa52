/*
 * A sniper's grappling hook. FireGrapnel launches the tip from the sniper. Update moves it until
 * it latches or runs out of range. A CollisionResponse hit, leaving the camera view, or reaching
 * full range with the ground hook calls GrapnelTarget, which switches to the pull phase. In that
 * phase Update moves the sniper along the same heading until a distance budget or the cutoff runs
 * out, then StopGrapnel hides everything and restores the sniper. The sniper object is shared
 * state: its equipment changes range, speed and damage, and flags such as fakeWeighted,
 * jumpAnchorOffsetY and killedEnemyWithGrapnel are set here and restored on stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class GrapnelProjectileObj : ProjectileObj
    {
        /// <summary>
        /// Used as the inner margin of the camera-bounds check, and added to the remaining pull
        /// distance on latch so the sniper stops this far short of the latch point.
        /// </summary>
        private const float GRAPNEL_DISTANCE_BUFFER = 25f;
        private const byte NUM_CHAINS = 25;

        private List<BrawlerSpriteObj> m_chainLink;
        /// <summary>
        /// Counts travel during flight. On latch it is reset to the remaining pull budget and
        /// counts up again until it reaches grapnelDistance.
        /// </summary>
        private float m_distanceCounter;
        private GameObj m_grapnelTarget;
        /// <summary>
        /// One reusable sprite that stands in as the target when the hook latches onto a bare
        /// position.
        /// </summary>
        private SpriteObj m_blankTarget;
        private PlayerClassObj_Sniper m_sniperObj;
        private FMOD.Studio.EventInstance m_grapnelSFXInstance;

        private float m_grapnelCutoff;
        private float m_grapnelCutoffCounter;
        /// <summary>
        /// Where the sniper stood at latch time; the cutoff snap measures from here.
        /// </summary>
        private Vector2 m_startingGrapnelPos;

        public float grapnelCutoff
        {
            get { return m_grapnelCutoff; }
            set { m_grapnelCutoff = value; }
        }

        public PlayerClassObj_Sniper sniper { get { return m_sniperObj; } }

        public override float Speed
        {
            get 
            { 
                float speedMod = 0;
                // Scales base speed by one plus the sniper's grapnel-speed skill, e.g. a skill
                // amount of 0.2 gives 1.2 times base speed.
                speedMod = 1 + m_sniperObj.player.GetSkillAmount(SkillType.Snp_Grap_Speed);
                return base.Speed * speedMod; 
            }
            set { base.Speed = value; }
        }

        public float grapnelDistance
        {
            get 
            {
                float lengthMod = 1f; //This should be 1f, represents 100% distance
                if (m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_KillHook))
                    lengthMod *= 1f;
                if (m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_GroundHook))
                    lengthMod *= 0.11f;

                // With the ground hook equipped the range is 2000 * 0.11 = 220; otherwise it stays
                // at 2000.
                return 2000f * lengthMod;
            }
        }

        public override float damage
        {
            get {
                float damageMod = 1.0f;
                if (m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_KillHook))
                {
                    damageMod *= 3.25f;
                }
                if (m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_PassHook))
                {
                    damageMod *= 1.5f;
                }
                float toSetDamage;
                // Worked out from the sniper on every read, so the current attack at read time is
                // used. With both hooks equipped the multiplier is 3.25 * 1.5 = 4.875.
                toSetDamage = m_sniperObj.Intelligence * m_sniperObj.currentAttack.damageMod;

                return toSetDamage * damageMod;
            }
            set { base.damage = value; }
        }

        public GameObj grapnelTarget
        {
            get { return m_grapnelTarget; }
        }

        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                // Chain links follow the tip, so showing or hiding the hook also shows or hides
                // and activates or deactivates all 25 links.
                foreach (BrawlerSpriteObj obj in m_chainLink)
                {
                    obj.Active = value;
                    obj.Visible = value;
                }
            }
        }

        public GrapnelProjectileObj(PlayerClassObj_Sniper source): base("")
        {
            SourceObj = source;
            m_sniperObj = source;
            m_chainLink = new List<BrawlerSpriteObj>();
            for (int i = 0; i < NUM_CHAINS; ++i)
            {
                BrawlerSpriteObj linkObj = new BrawlerSpriteObj("PlayerSniper_GrapnelLink");
                linkObj.isPixelSprite = true;
                linkObj.Scale = new Vector2(2, 2);
                m_chainLink.Add(linkObj);
            }
            // Empty sprite used only to carry a position for GrapnelTarget(Vector2).
            m_blankTarget = new SpriteObj("");

            ChangeSprite("PlayerSniper_GrapnelTip");

            this.CollisionID = 2;
            this.DisableHitboxRotation = false;
        }

        public override void Update(float elapsedSeconds)
        {
            // Distance moved this frame; it is added to the counter in both flight and pull
            // phases.
            Vector2 distanceCalc = Heading * CurrentSpeed * elapsedSeconds;
            float distance = Math.Abs(distanceCalc.Length());
            m_distanceCounter += distance;

            if (m_grapnelSFXInstance != null)
            {
                float distanceTravel = CDGMath.DistanceBetweenPts(Position, m_sniperObj.Position);
                // Maps tip-to-sniper distance onto 0-10 for the sound parameter, e.g. 1000 units
                // with 2000 range gives 5.
                float grapnelState = MathHelper.Clamp(((distanceTravel) / grapnelDistance) * 10, 0, 10);
                m_grapnelSFXInstance.setParameterValue("grapnel_state", grapnelState);
            }

            if (grapnelTarget == null)
            {
                bool cameraOutOfBounds = false;
                //Check if Grapnel is out of camera bounds
                CDGRect bounds = m_sniperObj.Game.Camera.RelBounds;
                // The camera rectangle is shrunk by the buffer on each side, so the hook latches
                // 25 units before reaching the screen edge.
                if (X - GRAPNEL_DISTANCE_BUFFER < bounds.Left || X + GRAPNEL_DISTANCE_BUFFER > bounds.Right ||
                    Y - GRAPNEL_DISTANCE_BUFFER < bounds.Top || Y + GRAPNEL_DISTANCE_BUFFER > bounds.Bottom)
                {
                    cameraOutOfBounds = true;
                }
                //If so, treat it like there was a grapnel target to make it return to player
                if (cameraOutOfBounds)
                {
                    GrapnelTarget(Position);
                }
                
                if (m_distanceCounter >= grapnelDistance)
                {
                    // At full range the ground hook latches where the tip is and pulls the sniper
                    // there; without it the shot misses and ends.
                    if (m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_GroundHook))
                    {
                        GrapnelTarget(Position);
                    } else
                        StopGrapnel();

                }
                // Called only in the flight phase; once latched, the tip is no longer updated
                // through the base class.
                base.Update(elapsedSeconds);
            }
            else
            {
                // Only the local player's copy moves the sniper and counts toward the cutoff.
                if (m_sniperObj.player.IsLocal())
                {
                    m_sniperObj.Position += Heading * CurrentSpeed * elapsedSeconds;
                    m_grapnelCutoffCounter += distance;
                }

                m_sniperObj.jumpAnchorOffsetY = 5f;
                
                // Pull budget example: the tip latched after 800 units with 2000 range, so the
                // counter became 2000 - 800 + 25 = 1225, and the pull ends after 775 more units,
                // 25 short of the latch point.
                if (m_distanceCounter >= grapnelDistance || (m_grapnelCutoffCounter >= grapnelCutoff && elapsedSeconds > JalmeVikEV.MinimumFPS))
                {
                    // A kill-hook kill spends the flag instead of starting the cooldown, so the
                    // next grapnel can be used at once.
                    if (m_sniperObj.killedEnemyWithGrapnel && m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_KillHook))
                    {
                        m_sniperObj.killedEnemyWithGrapnel = false;
                    }
                    else
                    {
                        m_sniperObj.StartGrapnelCDCounter();
                    }

                    if (m_grapnelCutoffCounter >= grapnelCutoff && elapsedSeconds > JalmeVikEV.MinimumFPS)
                    {
                        // Puts the sniper exactly grapnelCutoff units along the heading from the
                        // latch-time position, removing any overshoot from the last frame.
                        m_sniperObj.Position = m_startingGrapnelPos + Heading * grapnelCutoff;
                    }

                    StopGrapnel();
                }
            }

            // Link k sits k/25 of the way from sniper to tip, so link 0 is on the sniper and the
            // last link is 24/25 of the way. With the tip 500 units to the right, link 10 is 200
            // units right of the sniper.
            for (int i = m_chainLink.Count, k = 0; k < i; ++k)
            {
                BrawlerSpriteObj chain = m_chainLink[k];
                float spacingX = (X - m_sniperObj.X) / i * k;
                float spacingY = (Y - m_sniperObj.Y) / i * k;
                chain.X = m_sniperObj.X + spacingX;
                chain.Y = m_sniperObj.Y + spacingY;
            }

       }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
            // Hits count only during flight; GrapnelTarget turns collision off, so a second latch
            // is not expected.
            if (grapnelTarget == null)
            {
                // These checks let the hook pass through projectiles, characters when the pass
                // hook is equipped, airborne characters, the sniper, item drops, passable hazards,
                // pierce-through enemies and enemy-only hulls.
                if (otherObj is ProjectileObj)
                    return;
                if (otherObj is CharacterObj && m_sniperObj.HasEquippedEquipment(EquipmentType.SNP_PassHook))
                    return;
                CharacterObj charObj = otherObj as CharacterObj;
                if (charObj != null && charObj.inAir)
                    return;
                if (otherObj == SourceObj)
                    return;
                if (otherObj is ItemDropObj)
                    return;
                IHazardObj hazardObj = otherObj as IHazardObj;
                if (hazardObj != null && hazardObj.canPassThrough)
                    return;
                EnemyObj enemyObj = otherObj as EnemyObj;
                if (enemyObj != null && enemyObj.pierceThrough)
                    return;
                BrawlerCollHullObj collHull = otherObj as BrawlerCollHullObj;
                if (collHull != null)
                {
                    if (collHull.onlyEnemiesCollide)
                        return;
                    //Unfortunately have to recreate rects here because we don't want to use the bottom shadow component of bounds
                    CDGRect thisBoxRect = new CDGRect(thisBox.X, thisBox.Y, thisBox.Width, thisBox.Height);
                    // Trimming 20 from the hull's height means a hit on that bottom strip alone
                    // finds no overlap and is ignored.
                    CDGRect otherBoxRect = new CDGRect(otherBox.X, otherBox.Y, otherBox.Width, otherBox.Height - 20);
                    Vector2 boxMTD = CDGMath.RotatedRectIntersectsMTD(thisBoxRect, thisBox.Rotation, Vector2.Zero, otherBoxRect, otherBox.Rotation, Vector2.Zero);
                    if (boxMTD == Vector2.Zero)
                        return;
                    // A vertical push-out lowers the travel count, which on latch raises the pull
                    // budget, so the pull stops shadowYOffset units sooner.
                    if (boxMTD.Y != 0)
                        m_distanceCounter -= m_sniperObj.shadowYOffset;
                }

                GrapnelTarget(otherObj);
            }
        }

        public void FireGrapnel(Vector2 heading)
        {
            // The launch sound instance is kept so Update can drive its grapnel_state parameter
            // and latch or stop can end it.
            m_grapnelSFXInstance = GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Grapnel/sfx_char_sni_a_grapnel_launch", this, true, false);
            m_sniperObj.fakeWeighted = false;
            PlayAnimation(true, false);
            m_grapnelTarget = null;
            Position = SourceObj.AbsPosition;
            Active = true;
            // Going through the overridden setter also shows and activates every chain link.
            Visible = true;
            Collidable = true;
            LifeSpan = 999;

            m_distanceCounter = 0;
            float angle = CDGMath.VectorToAngle(new Vector2(heading.X, heading.Y));
            Rotation = angle;

            // Speed includes the sniper's grapnel-speed skill, so the whole shot, including the
            // pull, moves at the boosted rate.
            CurrentSpeed = Speed;
            Layer = SourceObj.AbsLayer;
            Heading = heading;

            m_sniperObj.Game.ProjectileManager.FireNonPooledProjectile(this);
            		int i = m_chainLink.Count;
		for ( int k = 0; k < i; ++k )
		{
            BrawlerSpriteObj chain = m_chainLink[k];
                chain.PlayAnimation(true, false);
			chain.Layer = Layer;
			// Links are handed to the sprite manager on each fire, then placed at the same k/25
			// spacing that Update uses.
			m_sniperObj.Game.SpriteManager.AddNonResourcePooledObj( SpriteEnum.SpriteLayered, chain );
			float spacingX = ( X - m_sniperObj.X ) / i * k;
			float spacingY = ( Y - m_sniperObj.Y ) / i * k;
			chain.X = m_sniperObj.X + spacingX;
			chain.Y = m_sniperObj.Y + spacingY;
		}
         
			BrawlerSpriteObj muzzleFlash = m_sniperObj.Game.SpriteManager.GetLayeredSprite( "PlayerSniper_GrapnelMuzzleFlash" );
			muzzleFlash.Scale = new Vector2( 2, 2 );
			muzzleFlash.AnimationSpeed = m_sniperObj.AnimationSpeed;
			muzzleFlash.Position = m_sniperObj.Position;
			muzzleFlash.Layer = m_sniperObj.Layer + .01f;
			muzzleFlash.lockLayer = true;
			muzzleFlash.Rotation = Rotation ;
            // The flash starts at the sniper and moves 20 units toward the way it faces.
            if (m_sniperObj.Flip == SpriteEffects.None)
                muzzleFlash.X += 20;
            else
                muzzleFlash.X -= 20;
			muzzleFlash.PlayAnimation(false, false);


        }

        public void RetractGrapnel()
        {
            Collidable = false;
            Heading = -Heading;
            // Mirrors the travel count so the way back equals the way out, e.g. 600 travelled of
            // 2000 becomes 1400, leaving 600 to return.
            m_distanceCounter = grapnelDistance - m_distanceCounter;
        }

        public void GrapnelTarget(GameObj target)
        {
            GameController.soundManager.StopEvent(m_grapnelSFXInstance, FMOD.Studio.STOP_MODE.IMMEDIATE); 
            // Starts the cutoff count and records the sniper's position; together these let Update
            // end the pull at the cutoff and snap the sniper to it.
            m_grapnelCutoffCounter = 0;
            m_startingGrapnelPos = m_sniperObj.AbsPosition;

            StopAnimation();
            // Collision is turned off here so the hook cannot latch a second time while pulling.
            Collidable = false;

            m_grapnelTarget = target;
            // Turns the flight count into the pull count; see the worked budget in Update.
            m_distanceCounter = grapnelDistance - m_distanceCounter + GRAPNEL_DISTANCE_BUFFER;
			m_sniperObj.PlayAnimation( "Spell2AttackStart", "Spell2AttackEnd", true, false );

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Grapnel/sfx_char_sni_a_grapnel_attach_whoosh", m_sniperObj, true, false);
            m_grapnelSFXInstance = GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Grapnel/sfx_char_sni_a_grapnel_attach", this, true, false);
            BrawlerSpriteObj dashEffect = m_sniperObj.Game.SpriteManager.GetLayeredSprite( "Dash_Effect" );
			dashEffect.PlayAnimation( false, false );
			// The dash effect is placed at the sniper's shadow and faces the same way as the
			// sniper.
			dashEffect.Position = m_sniperObj.shadowPosition;
			dashEffect.AnimationSpeed = .05f;
			dashEffect.Flip = m_sniperObj.Flip;
            dashEffect.Scale = new Vector2(2);
        }

        public void GrapnelTarget(Vector2 pos)
        {
            // Because one blank sprite is reused, latching onto a new point moves the previous
            // one.
            m_blankTarget.Position = pos;
            GrapnelTarget(m_blankTarget);
        }

        public void StopGrapnel()
        {
            GameController.soundManager.StopEvent(m_grapnelSFXInstance, FMOD.Studio.STOP_MODE.IMMEDIATE);

            // The release sound plays if the hook had latched; otherwise the miss sound plays.
            // This is why the target is cleared only after this check.
            if (m_grapnelTarget != null)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Grapnel/sfx_char_sni_a_grapnel_release", m_sniperObj, false, false);
            } else
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Grapnel/sfx_char_sni_a_grapnel_miss", m_sniperObj, false, false);
            // Restores the sniper flags changed by FireGrapnel and the pull, then hides and
            // deactivates the tip and every link.
            m_sniperObj.jumpAnchorOffsetY = 0f;
            m_sniperObj.fakeWeighted = true;
            Collidable = false;
            Active = false;
            Visible = false;
            m_grapnelTarget = null;
            m_distanceCounter = 0;

            foreach (BrawlerSpriteObj obj in m_chainLink)
            {
                obj.Active = false;
                obj.Visible = false;
            }
        }
    }
}
