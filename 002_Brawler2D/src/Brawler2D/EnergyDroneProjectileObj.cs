/*
 * Runs a support drone that an Engineer drops. Once the object is no longer in the air,
 * UpdatePhysics calls ActivateDrone, which makes it collidable, resets its energy and raises its
 * anchor with a tween. From then on each Update counts down a ten-second recharge that grants at
 * most one energy cube. It also picks the nearest standing player inside an elliptical area and
 * spends the cube by playing an energy-gain effect on that player. The area ellipse and a radius
 * sprite follow the drone every frame and are queued for drawing in the arena. RunDestroyAnimation
 * fades and lifts the drone, and its tween end handler EndDestroyAnimation clears the state so the
 * object can be deployed again.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using FMOD;
using Tweener;
using System;
using System.Collections.Generic;
using System.Linq;
using InputSystem2;
using SpriteSystem2;
using System.Resources;

namespace Brawler2D
{
    public class EnergyDroneProjectileObj : ProjectileObj
    {
        /// <summary>
        /// Owner whose Intelligence sets the damage and whose Game gives access to players, screens
        /// and sprites.
        /// </summary>
        PlayerClassObj_Engineer m_engineerObj;
        BaseAttackData m_attackData;
        CharacterObj m_target;
        Vector2 m_storedPosition;
        bool m_triggered;
        /// <summary>
        /// Tween target for the vertical anchor; Tween.To addresses it by the property name
        /// storedJumpAnchorYOffset, so renaming that property breaks both tweens.
        /// </summary>
        float m_storedJumpAnchorYOffset;

        CDGEllipse m_attackEllipse;
        List<CharacterObj> m_targetsToHit;
        /// <summary>
        /// Seconds left until the next cube; set back to 10 both when a cube is gained and after
        /// each shot.
        /// </summary>
        float m_energyRegenCounter;
        /// <summary>
        /// Held cubes, kept between 0 and 1 by Update; also the number of cube sprites drawn.
        /// </summary>
        int m_numEnergyCubes;
        JalmeVik.SpriteObj m_energyCubeSprite;

        /// <summary>
        /// Seconds until another shot is allowed; set to 0.2 after each shot.
        /// </summary>
        float m_fireDelayCounter;

        BrawlerSpriteObj m_attackRadiusSprite;
        public BrawlerSpriteObj attackRadiusSprite
        {
            get { return m_attackRadiusSprite; }
        }

        public CDGEllipse attackEllipse
        {
            get { return m_attackEllipse; }
        }

        public float storedJumpAnchorYOffset
        {
            get { return m_storedJumpAnchorYOffset; }
            set { m_storedJumpAnchorYOffset = value; }
        }

        public Vector2 storedPos
        {
            get { return m_storedPosition; }
            set { m_storedPosition = value; }
        }

        /// <summary>
        /// The cube sprite and the radius sprite are built once here and reused every frame;
        /// Initialize must run before Update because it creates the attack ellipse that Update
        /// reads.
        /// </summary>
        public EnergyDroneProjectileObj(PlayerClassObj_Engineer source)
            : base("PlayerEngineer_Panel")
        {
            m_engineerObj = source;

            m_targetsToHit = new List<CharacterObj>();

            m_energyCubeSprite = new JalmeVik.SpriteObj("SmallUI_EngineerBullet_Sprite");
            m_energyCubeSprite.Scale = new Vector2(1f, 1f);
            m_energyCubeSprite.TextureColor = Color.Red;

            m_attackRadiusSprite = new BrawlerSpriteObj("CircleRadius_Sprite");
            m_attackRadiusSprite.Layer = 0f;
        }

        public void Initialize(string attackDataName)
        {
            // Damage is the owner's Intelligence scaled by the attack entry's damageMod, e.g.
            // Intelligence 40 with damageMod 0.5 gives 20.
            m_attackData = AttackEV.BaseAttackData[attackDataName];
            base.damage = m_engineerObj.Intelligence * m_attackData.damageMod;

            // Radii are 250 * 0.265 = 66.25 horizontally and 25 vertically; the centre is moved
            // every frame by UpdateAttackEllipse.
            m_attackEllipse = new CDGEllipse(0.0f, 0.0f, 250f * 0.265f, 25.0f);

            // Scales the radius sprite so its bounds match the ellipse diameters, e.g. a
            // 100-pixel-wide sprite gets X scale 132.5 / 100 = 1.325.
            attackRadiusSprite.Scale = new Vector2((m_attackEllipse.radiusX * 2.0f) / m_attackRadiusSprite.Bounds.Width, (m_attackEllipse.radiusY * 2.0f) / m_attackRadiusSprite.Bounds.Height);
        }

        /// <summary>
        /// Called once when the drone lands; it starts with zero cubes, so the first cube appears
        /// 10 seconds later.
        /// </summary>
        public void ActivateDrone()
        {
            fakeWeighted = false;
            m_triggered = true;
            m_storedPosition = this.Position;

            SourceObj = m_engineerObj;
            this.Collidable = true;

            this.Scale = new Vector2(2.0f, 2.0f);
            this.shadowYOffset = 3f * 4f;
            this.shadowWidth = 7.5f * 4f;
            this.hasShadow = true;
            this.AnimationSpeed = 1f / 20f;
            isPixelSprite = true;
            collidesWithCollHullTerrainBox = true;

            m_numEnergyCubes = 0;
            m_energyRegenCounter = 10f;

            // Raises the anchor offset to 40 over half a second; the destroy animation later
            // tweens the same property to 1000.
            Tween.To(this, 0.5f, Tween.EaseNone, "storedJumpAnchorYOffset", 40f);
        }

        public override void Update(float elapsedSeconds)
        {
            // Animation ladder: the open sequence plays once, then charging loops while no cube is
            // held, and with a cube the charged sequence plays once before the active loop; only
            // an idle animation is replaced.
            if (m_triggered == true)
            {
                if (this.CurrentFrame < this.GetFrameFromLabel("OpenEnd")
                    && this.IsAnimating == false)
                    this.PlayAnimation("OpenStart", "OpenEnd", false);
                else if (m_numEnergyCubes <= 0)
                {
                    if (this.IsAnimating == false)
                        this.PlayAnimation("ChargingStart", "ChargingEnd", true);
                }
                else if (m_numEnergyCubes > 0 && this.IsAnimating == false)
                {
                    if (this.CurrentFrame < this.GetFrameFromLabel("ChargedEnd"))
                        this.PlayAnimation("ChargedStart", "ChargedEnd", false);
                    else
                        this.PlayAnimation("ActiveStart", "ActiveEnd", true);
                }
            }

            // Counters and targeting run only between landing and the start of the destroy
            // animation; otherwise only the heading is updated.
            if (m_isDying == false && m_triggered == true)
            {
                if (m_fireDelayCounter > 0)
                    m_fireDelayCounter -= elapsedSeconds;

                if (m_energyRegenCounter > 0)
                    m_energyRegenCounter -= elapsedSeconds;
                else if (m_energyRegenCounter <= 0)
                {
                    // Gaining a cube while one is held only resets the timer; a real change stops
                    // the current animation so the ladder above starts the charged sequence on the
                    // next frame.
                    int oldEnergy = m_numEnergyCubes;
                    m_numEnergyCubes++;
                    if(m_numEnergyCubes > 1)
                        m_numEnergyCubes = 1;
                    
                    m_energyRegenCounter = 10f;

                    if(oldEnergy != m_numEnergyCubes)
                        this.StopAnimation();
                }

                // Rebuilds m_target as the nearest eligible player every frame, so a player who
                // leaves the area stops being the target.
                CheckPlayerEllipseCollision();
                // A shot needs a target, a cube and an elapsed fire delay; e.g. after a shot at
                // time t with a player still in range, the next cube arrives at t + 10 and is
                // spent at once.
                if (m_target != null && m_numEnergyCubes > 0 && m_fireDelayCounter <= 0)
                {
                    // CheckPlayerEllipseCollision fills m_target only with PlayerClassObj entries,
                    // so this cast yields the player the effect follows.
                    PlayerClassObj playerTarget = m_target as PlayerClassObj;
                    
                    BrawlerSpriteObj layeredSprite = m_target.Game.SpriteManager.GetLayeredSprite("SFX_EnergyGain_Sprite");
                    layeredSprite.Scale = new Vector2(5f, 5f);
                    layeredSprite.AnimationSpeed = (1.0f / 22.0f);
                    layeredSprite.target = playerTarget;
                    layeredSprite.PlayAnimation(false, false);

                    m_numEnergyCubes--;
                    m_energyRegenCounter = 10f;
                    m_fireDelayCounter = 0.2f;
                    if (m_numEnergyCubes <= 0)
                    {
                        this.PlayAnimation("ChargedEnd", "ChargedStart", false);
                    }
                }

                base.Update(elapsedSeconds);
            }
            else
                UpdateHeading(elapsedSeconds);

            UpdateAttackEllipse();
        }

        private void UpdateAttackEllipse()
        {
            // The ellipse is centred on the shadow point, shadowYOffset below the drone, so range
            // is measured on the ground.
            m_attackEllipse.x = this.X;
            m_attackEllipse.y = this.Y + shadowYOffset;
            attackRadiusSprite.X = m_attackEllipse.x;
            attackRadiusSprite.Y = m_attackEllipse.y;

            // The radius sprite is queued for drawing each frame, and only while the arena screen
            // is current.
            if (m_engineerObj.Game.ScreenManager.CurrentScreenType == ScreenType.Arena)
                (m_engineerObj.Game.ScreenManager.CurrentScreen as ArenaScreen).AddToDrawList(attackRadiusSprite);
        }
        
        /// <summary>
        /// Collects players that are alive, grounded, not knocked down and not dodging whose
        /// collision ellipse meets the attack ellipse, then keeps the nearest by distance between
        /// absolute positions; on a tie the earlier player stays because the comparison is strict.
        /// </summary>
        private void CheckPlayerEllipseCollision()
        {
            m_target = null;
            m_targetsToHit.Clear();

            PlayerManager playerManager = m_engineerObj.Game.PlayerManager;
            for (int i = 0; i < playerManager.activePlayerArray_count; i++)
            {
                PlayerObj playerObj = playerManager.activePlayerArray[i];
                PlayerClassObj playerClassObj = playerObj.currentPlayerClass;
                
                if (playerClassObj.IsKilled == false && playerClassObj.State != CharacterState.KnockedDown
                    && playerClassObj.inAir == false && playerClassObj.State != CharacterState.Dodging)
                {
                    if (this.attackEllipse.Intersects(playerClassObj.collisionEllipse))
                    {
                        if (m_targetsToHit.Contains(playerClassObj) == false)
                            m_targetsToHit.Add(playerClassObj);
                    }
                }
            }

            // Now attack the player that is closest
            PlayerClassObj closestPlayerClassObj = null;
            float closestDistance = float.MaxValue;
            foreach (PlayerClassObj playerClassObj in m_targetsToHit)
            {
                float distFromDrone = CDGMath.DistanceBetweenPts(this.AbsPosition, playerClassObj.AbsPosition);
                if (distFromDrone < closestDistance)
                {
                    closestDistance = distFromDrone;
                    closestPlayerClassObj = playerClassObj;
                }
            }

            m_target= closestPlayerClassObj;
        }

        /// <summary>
        /// Activation waits for the physics step to report the drone grounded; m_triggered limits
        /// it to once per deployment.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {
            base.UpdatePhysics(elapsedSeconds);

            if (inAir == false && m_triggered == false)
            {
                ActivateDrone();
            }
        }

        /// <summary>
        /// m_isDying stays true during the tweens, so Update stops charging and targeting. Opacity
        /// fades over 1.5 seconds after a 1.5-second delay while the anchor rises to 1000 over 3
        /// seconds, and the end handler is attached to that last tween.
        /// </summary>
        public override void RunDestroyAnimation()
        {
            m_isDying = true;
            Tween.To(this, 1.5f, Tween.EaseNone, "delay", 1.5f, "Opacity", 0f);
            Tween.To(this, 3.0f, Tween.EaseNone, "storedJumpAnchorYOffset", 1000f);
            Tween.AddEndHandlerToLastTween(this, "EndDestroyAnimation");
        }

        /// <summary>
        /// Tween end handler looked up by name; it restores opacity and clears the deployment state
        /// before Reset and the base destroy run, then lowers m_isDying so a later deployment can
        /// update.
        /// </summary>
        public void EndDestroyAnimation()
        {
            this.Opacity = 1.0f;
            this.Visible = false;
            m_triggered = false;
            m_storedJumpAnchorYOffset = 0.0f;
            jumpAnchorOffset = Vector2.Zero;

            Reset();
            base.RunDestroyAnimation();
            m_isDying = false;
        }

        /// <summary>
        /// Terrain pushes the drone out by the minimum translation vector. Jumpable hulls block it
        /// only once grounded, an upward push cancels vertical acceleration, and the stored
        /// position follows the corrected position.
        /// </summary>
        public override void CollisionResponse(JalmeVik.GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
            BrawlerCollHullObj collHullObj = otherObj as BrawlerCollHullObj;
            if (thisBox.Type == SpriteSystem2.HitboxType.Terrain && collHullObj != null)
            {
                if (collHullObj.jumpable == false || (collHullObj.jumpable == true && inAir == false))
                {
                    if (mtd.Y < 0)
                        this.AccelerationY = 0.0f;

                    this.Position += mtd;
                    m_storedPosition = this.Position;
                }
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Draw Energy Cube
            DrawEnergyCubes(camera, elapsedSeconds);

            base.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// Cubes are laid out from the drone's X, moving 6 pixels right per cube (the first at X,
        /// the second at X + 3 * 2) at height Y - AnchorY + 5; with the one-cube cap only the first
        /// is drawn.
        /// </summary>
        private void DrawEnergyCubes(Camera2D camera, float elapsedSeconds)
        {
            float xOffset = 3.0f;
            int xOffsetNum = 0;
            for (int i = 0; i < m_numEnergyCubes; i++)
            {
                float offsetXPos = this.X - (xOffset * xOffsetNum);
                xOffsetNum -= 2;
                m_energyCubeSprite.Position = new Vector2(offsetXPos, this.Y - this.AnchorY + 5.0f);
                m_energyCubeSprite.Draw(camera, elapsedSeconds);
            }
        }
    }
}
