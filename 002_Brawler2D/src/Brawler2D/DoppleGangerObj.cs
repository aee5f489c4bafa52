using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;
using InputSystem2;
using SpriteSystem2;
using JalmeVik;

namespace Brawler2D
{
    public class DoppleGangerObj : BrawlerContainerObj
    {
        private CDGEllipse m_collisionEllipse;
        private PlayerClassObj m_doppledClass; //The class we will be reviving.
        private PlayerReviveHUDObj m_reviveHUDObj;
        private Vector2 m_rightJoystickDirection;
        private float m_currentSpeed;
        /// <summary>
        /// HandleInput reads this flag once per frame and then clears it, so a caller must set it
        /// every frame to keep the crawler still.
        /// </summary>
        public bool stopReviveMovement { get; set; }
        private FrameSound m_crawlSound;
        private BrawlerContainerObj m_reviveIcon;
        private BrawlerTextObj m_reviveText;
        /// <summary>
        /// Recomputed by UpdateReviveIcon on every Update while knocked out, and read by
        /// DrawReviveIcon.
        /// </summary>
        public bool displayReviveIcon { get; set; }
        /// <summary>
        /// Grows only in DrawUIs and feeds the sine bob of the revive label.
        /// </summary>
        private float m_totalElapsedTime;

        public float currentSpeed { get { return m_currentSpeed; } set { m_currentSpeed = value; } }
        public PlayerClassObj doppledClass
        {
            get { return m_doppledClass; }
            // Pushing the class into the HUD here keeps the revive bar tied to whichever class is
            // assigned; the HUD exists from construction, so the setter is usable straight away.
            set { m_doppledClass = value;
            m_reviveHUDObj.SetPlayerClass(m_doppledClass);
            }
        }
        public CDGEllipse collisionEllipse { get { return m_collisionEllipse; } set { m_collisionEllipse = value; } }

        public DoppleGangerObj(String containerName)
            : base(containerName)
        {
            hasShadow = true;
            isPixelSprite = true;

            //Revive hud object containing symbol, outerbar and innerbar
            m_reviveHUDObj = new PlayerReviveHUDObj();
            m_reviveHUDObj.Initialize();
            m_reviveHUDObj.forceDraw = true;

            //The object that contains the revive text
            m_reviveIcon = new BrawlerContainerObj("Revive_Arrow_Container");
            m_reviveIcon.forceDraw = true;

            //The revive text
            m_reviveText = new BrawlerTextObj("LoveYa35");
            m_reviveText.Text = LocaleBuilder.getString("LOC_ID_STATUS_TEXTS_REVIVE", m_reviveText);
            m_reviveText.AlignText(TextAlign.Center, WidthAlign.Left, HeightAlign.Bottom);
            m_reviveText.outlineWidth = 2;
            m_reviveText.FontSize = 12f;
            m_reviveText.TextureColor = new Color(255, 215, 0);
            m_reviveText.outlineColour = new Color(56, 51, 46);
            // Places the label 30 units above the container's origin, so it sits above the icon.
            m_reviveText.Position = new Vector2(0, -30);
            
            //Add the Revive Text to the parent revive icon
            m_reviveIcon.AddChild(m_reviveText);

            CollisionID = 2;
        }

        public override void ChangeSprite(string spriteName)
        {
            base.ChangeSprite(spriteName);

            // Disposing the old sound before replacing it leaves exactly one FrameSound, bound to
            // the current sprite.
            if (m_crawlSound != null)
            {
                m_crawlSound.Dispose();
            }

            // The trigger frame is looked up by label on the sprite just set, so it follows
            // whichever sprite is active.
            m_crawlSound = new FrameSound(this, this.GetFrameFromLabel("CrawlStart"), "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_crawl", false);
        }

        public void Update(float elapsedSeconds)
        {
            if (doppledClass != null)
            {
                // Zero or negative health means the class is down; the else branch ends the
                // crawler as soon as the class has health again.
                if (doppledClass.CurrentHealth <= 0)
                {
                    HandleInput();
                    UpdateAnimations(elapsedSeconds);

                    UpdateReviveIcon();

                    m_crawlSound.Update(elapsedSeconds);

                    //Update its position
                    Position += Heading * currentSpeed * elapsedSeconds;

                    //Draw it in the arena screen
                    ArenaScreen arenaScreen = doppledClass.Game.ScreenManager.arenaScreen;

                    if (arenaScreen != null)
                    {
                        arenaScreen.AddToDrawList(this);

                        // The layer is taken from the shadow's Y, so it sorts in depth by its feet
                        // like other characters.
                        this.Layer = arenaScreen.getLayerValue(this.Y + shadowYOffset);


                        // Clamping runs after the move, so a step that would leave the view is
                        // pulled back in the same frame.
                        ConstrainToCamera(arenaScreen);
                    }

                    //Update the revival timer for the class
                    doppledClass.UpdateReviveTimers(elapsedSeconds);
                }
                else
                {
                    doppledClass.player.DeactivateDoppleGanger(false);
                }
            }
        }

        private void UpdateReviveIcon()
        {
            displayReviveIcon = true;
            // Uses the ellipse position set during the last Draw; the prompt hides only when the
            // active class's revive ellipse overlaps it and the downed class is not in the air.
            if (doppledClass.player.currentPlayerClass.reviveEllipse.Intersects(collisionEllipse) && doppledClass.inAir==false)
            {
                displayReviveIcon = false;
            }
        }

        private void ConstrainToCamera(ArenaScreen arenaScreen)
        {
            // With character camera bounds disabled, no clamping happens at all.
            if (arenaScreen != null && arenaScreen.disableCharacterCameraBounds == true)
            {
                return;
            }

            // Keeps a 25-unit margin on every edge. Example: Left 100 and X 110 give 85 < 100, so
            // X becomes 125.
            CDGRect camBounds = arenaScreen.Game.Camera.RelBounds;

            //if outside the mimimum edge of the screen
            if (X - 25f < camBounds.Left)
            {
                X = camBounds.Left + 25f;
            }
            //outside the maximum edge of the screen
            else if (X + 25f > camBounds.Right)
            {
                X = camBounds.Right - 25f;
            }

            if (Y - 25f < camBounds.Top)
            {
                Y = camBounds.Top + 25f;
            }
            else if (Y + 25f > camBounds.Bottom)
            {
                Y = camBounds.Bottom - 25f;
            }
        }

        private void HandleInput()
        {
            UpdateRightJoystickDirection();

            // Being revived or being stopped from outside both force speed to zero.
            if (!doppledClass.beingRevived && !stopReviveMovement)
            {
                if (m_rightJoystickDirection != Vector2.Zero)
                {
                    Heading = new Vector2(m_rightJoystickDirection.X, m_rightJoystickDirection.Y);

                    AnimationSpeed = 1f / (70f / 10f);
                    // Speed is 20% of the class's speed, scaled by one plus the host player's
                    // crawl-speed skill. Example: Speed 300 and skill 0.5 give 60 × 1.5 = 90.
                    float doppleGangerSpeedModifier = doppledClass.Speed * 0.2f;
                    doppleGangerSpeedModifier = doppleGangerSpeedModifier * (doppledClass.Game.PlayerManager.hostPlayer.GetSkillAmount(SkillType.Crawl_Speed_All) + 1);
                    currentSpeed = doppleGangerSpeedModifier;
                }
                else if (doppledClass.player.inputMap.Pressed(PlayerAction.SwapPlayerClass, BrawlerMap.Locking.LOCK_USE))
                {
                    // With the stick idle, holding the swap-class button crawls toward the active
                    // class's shadow.
                    float angle = CDGMath.AngleBetweenPts(Position + shadowOffset, doppledClass.player.currentPlayerClass.shadowPosition);
                    Heading = CDGMath.AngleToVector(angle);

                    // Same animation speed (1/7) and speed formula as the stick branch.
                    AnimationSpeed = 1f / (70f / 10f);
                    float doppleGangerSpeedModifier = doppledClass.Speed * 0.2f;
                    doppleGangerSpeedModifier = doppleGangerSpeedModifier * (doppledClass.Game.PlayerManager.hostPlayer.GetSkillAmount(SkillType.Crawl_Speed_All) + 1);
                    currentSpeed = doppleGangerSpeedModifier;
                }
                else
                {
                    currentSpeed = 0;
                }
            }
            else
            {
                currentSpeed = 0;
            }

            // Clearing here makes any outside stop last only one frame.
            stopReviveMovement = false;
        }

        private void UpdateAnimations(float elapsedSeconds)
        {
            m_crawlSound.Update(elapsedSeconds);

            // Starts the crawl loop only when no animation is running, so it is not restarted
            // every frame; at zero speed it holds the KODownEnd pose.
            if (currentSpeed > 0 && IsAnimating == false)
            {
                PlayAnimation("CrawlStart", "CrawlEnd", true, false);
            }
            else if (currentSpeed == 0)
            {
                PlayAnimation("KODownEnd", "KODownEnd", false, false);
            }
        }

        void UpdateRightJoystickDirection()
        {
            // Keyboard players skip this, so the direction keeps its last value, which starts at
            // zero.
            if (doppledClass.player.useKeyboard == false)
            {
                m_rightJoystickDirection = doppledClass.player.inputMap.GetRightStick();
                if (m_rightJoystickDirection != Vector2.Zero)
                {
                    // Only non-zero vectors are normalised, since a zero vector has no direction.
                    m_rightJoystickDirection.Normalize();
                }
                // Stick up is positive Y, while screen Y grows downward.
                m_rightJoystickDirection.Y = -m_rightJoystickDirection.Y;
                // Guards against NaN components, which would otherwise spread through Heading into
                // Position.
                if (float.IsNaN(m_rightJoystickDirection.X))
                {
                    m_rightJoystickDirection.X = 0.0f;
                }

                if (float.IsNaN(m_rightJoystickDirection.Y))
                {
                    m_rightJoystickDirection.Y = 0.0f;
                }
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Puts the ellipse on the shadow point that UpdateReviveIcon tests on the next frame.
            this.m_collisionEllipse.x = this.X;
            this.m_collisionEllipse.y = this.Y + shadowYOffset;

            base.Draw(camera, elapsedSeconds);
        }

        public void DrawUIs(Camera2D camera, float elapsedSeconds)
        {
            m_totalElapsedTime += elapsedSeconds;

            if (doppledClass != null && doppledClass.IsKilled == true)
            {
                // The bar stays up while a revive is under way or some revive progress remains.
                if (doppledClass.beingRevived || doppledClass.currentRevive > 0)
                {
                    DrawReviveBar(camera, elapsedSeconds);
                }

                DrawReviveIcon(camera, elapsedSeconds);
            }
        }

        public override void DrawShadow(Camera2D camera, float elapsedSeconds)
        {
            if (Visible == true)
            {
                base.DrawShadow(camera, elapsedSeconds);
            }
        }

        public void DrawReviveBar(Camera2D camera, float elapsedSeconds)
        {
            float height = 7 * ScaleX;
            m_reviveHUDObj.Layer = this.Layer;
            // World to screen: (Position − top-left corner) × zoom. Example: (500,300), corner
            // (400,200) and zoom 2 give (200,200), which is then lifted by 5 × zoom and 7 ×
            // ScaleX.
            m_reviveHUDObj.Position = (Position - camera.RelTopLeftCorner) * camera.Zoom;
            m_reviveHUDObj.Y -= 5 * camera.Zoom;
            m_reviveHUDObj.Y -= height;

            m_reviveHUDObj.Draw(camera, elapsedSeconds);
        }

        public void DrawReviveIcon(Camera2D camera, float elapsedSeconds)
        {
            if (displayReviveIcon == false)
            {
                return;
            }

            ArenaScreen arenaScreen = doppledClass.Game.ScreenManager.arenaScreen;
            // While paused the position is not updated, so the label is drawn where it last was,
            // without bobbing.
            if (arenaScreen != null && !arenaScreen.IsPaused)
            {
                //This is just an aesthetic adjustment, based on sprite height. 
                float heightMod = 5 * ScaleX;

                m_reviveIcon.Layer = this.Layer;
                m_reviveIcon.Position = (Position - camera.RelTopLeftCorner) * camera.Zoom;
                m_reviveIcon.Y -= 5 * camera.Zoom + 7 * ScaleX;
                m_reviveIcon.Y -= 10 * camera.Zoom;
                m_reviveIcon.Y -= heightMod;
                // Bobs ±3 units at 15 radians per second, a period of about 0.42 seconds.
                m_reviveIcon.Y += (float)(Math.Sin(m_totalElapsedTime * 15) * 3);
            }

            m_reviveIcon.Draw(camera, elapsedSeconds);
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            CharacterObj characterObj= otherObj as CharacterObj;
            // Characters whose terrain box is not meant to collide with characters are ignored, as
            // are projectiles and item drops below.
            if (characterObj != null && otherBox.Type == HitboxType.Terrain && characterObj.collidesWithCharacterTerrainBox == false)
            {
                return;
            }
            if (otherObj is ProjectileObj)
            {
                return;
            }
            if (otherObj is ItemDropObj)
            {
                return;
            }
            if (otherBox.Type == HitboxType.Terrain)
            {
                BrawlerCollHullObj hullObj = otherObj as BrawlerCollHullObj;
                if (hullObj != null)
                {
                    // Hulls marked for enemies only do not block the crawler.
                    if (hullObj.onlyEnemiesCollide == true)
                    {
                        return;
                    }
                }

                if (thisBox.Rotation != 0 || otherBox.Rotation != 0) //If there is rotation on either object... Everything else appear to break...
                {
                    // With a rotated box on either side, the full minimum translation is applied.
                    Position += mtd;
                }
                else
                {
                    // For axis-aligned boxes, each axis is corrected only if the overlap along the
                    // other axis is over 5 units. Example: an overlap 3 units wide leaves a Y push
                    // unapplied, which keeps the crawler from catching on corners.
                    Rectangle collisionRect = Rectangle.Intersect(thisBox.ToRect(), otherBox.ToRect());
                    if (mtd.Y != 0 && collisionRect.Width > 5) { Y += mtd.Y; }
                    if (mtd.X != 0 && collisionRect.Height > 5) { X += mtd.X; }
                }
            }
        }
    }
}
