/*
 * Provides a ground pickup that, when collected, marks one equipment type's blueprint as owned for
 * the collecting player and shows a short reward banner. The equipmentType setter chooses the icon
 * drawn over the drop's background sprite. Update pulls the drop toward magnetTarget once it has
 * landed and its magnet timer has run out. CollisionResponse calls Collect only when the grounded
 * drop touches the magnet target's current player class on a Terrain box. Collect records the
 * blueprint and starts RunGetEquipmentAnimation, which creates foreground sprites and texts that
 * follow the player, then tweens them out and destroys them after the delay.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using SpriteSystem2;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    public class BlueprintItemDropObj : ItemDropObj
    {
        private EquipmentType m_equipmentType;
        /// <summary>
        /// Drawn over the background sprite in each Draw call; its sprite is set by the
        /// equipmentType setter, and its sprite name is reused for the reward banner's equipment
        /// icon.
        /// </summary>
        private SpriteObj m_equipmentIcon;


        public EquipmentType equipmentType
        {
            get { return m_equipmentType; }

            set
            {
                m_equipmentType = value;
                // The enum value is cast to int and used as an index, so it must be a valid
                // position in EquipmentEV.EquipmentData.
                EquipmentData equipmentData = EquipmentEV.EquipmentData[(int)equipmentType];

                // Falls back to a fixed icon when the data names a sprite that is not in the
                // sprite library.
                if (SpriteSystem2.SpriteLibrary.HasSprite(equipmentData.iconSpriteName) == false)
                {
                    m_equipmentIcon.ChangeSprite("Equipment_EngineerAttackSemi_Sprite");
                }
                else
                {
                    m_equipmentIcon.ChangeSprite(equipmentData.iconSpriteName);
                }
            }
        }

        /// <summary>
        /// Uses the icon background as the base sprite and adds two Terrain-typed static hitboxes,
        /// both copying the sprite bounds as they are at construction.
        /// </summary>
        public BlueprintItemDropObj(ItemDropManager itemDropManager)
            : base(itemDropManager, "SkillTree_IconBG_Sprite")
        {
            hasShadow = true;
            shadowWidth = 50;

            // The real sprite is assigned later by the equipmentType setter.
            m_equipmentIcon = new SpriteObj("");
            m_equipmentIcon.Scale = new Vector2(2f);

            CDGRect spriteBounds = this.SpriteBounds;
            Hitbox interactableHitbox = new Hitbox()
            {
                X = spriteBounds.X,
                Y = spriteBounds.Y,
                Width = spriteBounds.Width,
                Height = spriteBounds.Height,
                Type = HitboxType.Terrain,
            };
            this.AddStaticHitbox(interactableHitbox);


            Hitbox environmentHitbox = new Hitbox()
            {
                X = spriteBounds.X,
                Y = spriteBounds.Y,
                Width = spriteBounds.Width,
                Height = spriteBounds.Height,
                Type = HitboxType.Terrain,
            };
            this.AddStaticHitbox(environmentHitbox);
        }

        /// <summary>
        /// Counts down the magnet and layer-lock timers, then either homes in on the magnet target
        /// or drifts along its heading.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {

            if (m_magnetTimer > 0)
            {
                m_magnetTimer -= elapsedSeconds;
            }

            // The internal layer lock is released only after the counter runs out, and only while
            // lockLayer itself is false.
            if (lockLayer == false && m_lockLayerCounter > 0)
            {
                m_lockLayerCounter -= elapsedSeconds;
                if (m_lockLayerCounter <= 0)
                {
                    m_internalLockLayer = false;
                }
            }

            // Each frame the speed rises by 50 before the move and is capped only afterwards.
            // Starting from 0, the frames move at 50, 100, …, 500, and after that at 550 each
            // frame. If magnetTarget is null in this branch, the drop does not move at all.
            if (magnetic == true && inAir == false && m_magnetTimer <= 0)
            {
                if (magnetTarget != null)
                {
                    CDGMath.TurnToFace(this, magnetTarget.currentPlayerClass.shadowPosition, elapsedSeconds);
                    m_magnetSpeed += 50;
                    Position = Position + Heading * m_magnetSpeed * elapsedSeconds;
                    if (m_magnetSpeed > 500)
                    {
                        m_magnetSpeed = 500;
                    }
                }
            }
            else
            {
                // While the magnet delay is still running, the drop is turned toward the target's
                // shadow, measured from Position plus shadowOffset, but it keeps moving at
                // CurrentSpeed.
                if (m_magnetTimer > 0 && magnetTarget != null)
                {
                    Orientation = MathHelper.ToRadians(CDGMath.AngleBetweenPts(this.Position + shadowOffset, magnetTarget.currentPlayerClass.shadowPosition));
                }

                Position += Heading * CurrentSpeed * elapsedSeconds;
            }
        }

        /// <summary>
        /// The Active check stops a second collection, because the drop is deactivated below. The
        /// collector must be a PlayerClassObj so that its owning player can be reached.
        /// </summary>
        public override void Collect(CharacterObj collector)
        {
            if (Active)
            {
                PlayerObj player = (collector as PlayerClassObj).player;
                player.SetEquipmentState(m_equipmentType, EquipmentState.BlueprintOwned, false);

                RunGetEquipmentAnimation(player);
                this.Visible = false;
                this.Active = false;
            }
        }

        /// <summary>
        /// Timeline with delay = 4: the panel and both icons pop in over 0.25 s and shrink from 3
        /// s. At 4 s they are removed through SpriteManager's "DestroyObj", which is called by
        /// name, so that method must not be renamed. The two texts fade in and then fade out from 3
        /// s.
        /// </summary>
        public void RunGetEquipmentAnimation(PlayerObj player)
        {
            EquipmentData equipmentData = EquipmentEV.EquipmentData[(int)m_equipmentType];

            float delay = 4;
            BrawlerTextObj titleText = m_itemDropManager.game.TextManager.DrawText(this.Position, equipmentData.titleLocID, delay, 1f);
            titleText.ChangeFont("LoveYa35");
            titleText.TextAlign = TextAlign.Center;
            titleText.WidthAnchorAlign = WidthAlign.Center;
            titleText.HeightAnchorAlign = HeightAlign.Bottom;
            titleText.FontSize = 12;

            // The title is measured first and clamped to at least 135. A 100-wide title is treated
            // as 135, so the panel spans 135 + 80 = 215 units.
            float textWidth = titleText.Bounds.Width;
            float BGMinWidth = 135;
            if (textWidth < BGMinWidth)
            {
                textWidth = BGMinWidth;
            }

            BrawlerSpriteObj fgPanel = m_itemDropManager.game.SpriteManager.GetFGSprite("Equipment_Get_BG");
            // Scale is reset to one before the ratio is taken, so MinWidthScale is measured
            // against the panel's width at scale 1. For example, a 172-wide panel gives 215 / 172
            // = 1.25.
            fgPanel.Scale = Vector2.One;
            float MinWidthScale = (textWidth + 80) / fgPanel.Bounds.Width;
            fgPanel.target = player.currentPlayerClass;
            fgPanel.targetOffset = new Vector2(0, -80);
            fgPanel.matchOffsetFlip = false;
            fgPanel.matchTargetFlip = false;
            // Starts from zero so the first tween pops the panel open. It widens to MinWidthScale
            // and grows to 1.4 vertically.
            fgPanel.Scale = Vector2.Zero;
            fgPanel.disableAutoKill = true;
            Tween.To(fgPanel, .25f, Ease.Back.EaseOut, "ScaleX", MinWidthScale, "ScaleY", 1.4f);

            Tween.To(fgPanel, .25f, Ease.Back.EaseIn, "delay", delay - 1, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(delay, m_itemDropManager.game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, fgPanel);


            BrawlerSpriteObj fgIcon = m_itemDropManager.game.SpriteManager.GetFGSprite("SkillTree_IconBG_Sprite");
            fgIcon.target = player.currentPlayerClass;
            // The panel is briefly given its final uniform scale so that Bounds.Left places the
            // icon 30 units inside the panel's left edge. It is then zeroed again for the pop-in.
            fgPanel.Scale = new Vector2(MinWidthScale);
            fgIcon.targetOffset = new Vector2(fgPanel.Bounds.Left + 30, fgPanel.targetOffsetY - 2);
            fgPanel.Scale = Vector2.Zero;
            fgIcon.Scale = Vector2.Zero;
            fgIcon.matchOffsetFlip = false;
            fgIcon.matchTargetFlip = false;
            fgIcon.forceWholeMovements = true;
            fgIcon.isPixelSprite = true;
            fgIcon.disableAutoKill = true;


            Tween.To(fgIcon, .25f, Ease.Back.EaseOut, "ScaleX", 1.5f, "ScaleY", 1.5f);
            Tween.To(fgIcon, .25f, Ease.Back.EaseIn, "delay", delay - 1, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(delay, m_itemDropManager.game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, fgIcon);

            // Shares the background icon's offset so it sits on top of it, and grows to 2 while
            // the background grows to 1.5.
            BrawlerSpriteObj fgEquipIcon = m_itemDropManager.game.SpriteManager.GetFGSprite(m_equipmentIcon.spriteName);
            fgEquipIcon.target = player.currentPlayerClass;
            fgEquipIcon.forceWholeMovements = true;
            fgEquipIcon.targetOffset = fgIcon.targetOffset;
            fgEquipIcon.Scale = Vector2.Zero;
            fgEquipIcon.matchOffsetFlip = false;
            fgEquipIcon.matchTargetFlip = false;
            fgEquipIcon.isPixelSprite = true;
            fgEquipIcon.disableAutoKill = true;

            Tween.To(fgEquipIcon, .25f, Ease.Back.EaseOut, "ScaleX", 2, "ScaleY", 2);
            Tween.To(fgEquipIcon, .25f, Ease.Back.EaseIn, "delay", delay - 1, "ScaleX", 0, "ScaleY", 0);
            Tween.RunFunction(delay, m_itemDropManager.game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, fgEquipIcon);

            BrawlerTextObj blueprintText = m_itemDropManager.game.TextManager.DrawText(this.Position, "Blueprint Found!", 5, 1f);
            blueprintText.TextAlign = TextAlign.Center;
            blueprintText.WidthAnchorAlign = WidthAlign.Center;
            blueprintText.HeightAnchorAlign = HeightAlign.Bottom;
            blueprintText.target = player.currentPlayerClass;
            // Placed 30 units right of the icon and 10 above it. The title below sits 10 under it,
            // so the two lines stack beside the icon.
            blueprintText.targetOffset = new Vector2(fgIcon.targetOffsetX + 30, fgIcon.targetOffsetY - 10);
            blueprintText.ChangeFont("LoveYa35");
            blueprintText.TextureColor = new Color(50, 50, 50);
            blueprintText.FontSize = 10;
            blueprintText.forceWholeMovements = true;
            blueprintText.Opacity = 0;
            Tween.To(blueprintText, .25f, Tween.EaseNone, "Opacity", 1);
            Tween.To(blueprintText, .25f, Tween.EaseNone, "delay", delay - 1, "Opacity", 0);

            // The title was created early only so its width could size the panel. It can be
            // attached to the player only now, because fgIcon's offset is known.
            titleText.target = player.currentPlayerClass;
            titleText.targetOffset = new Vector2(fgIcon.targetOffsetX + 30, fgIcon.targetOffsetY + 10);
            titleText.TextureColor = new Color(50, 50, 50);
            titleText.forceWholeMovements = true;
            titleText.Opacity = 0;
            Tween.To(titleText, .25f, Tween.EaseNone, "delay", .1f, "Opacity", 1);
            Tween.To(titleText, .25f, Tween.EaseNone, "delay", delay - 1, "Opacity", 0);
        }


        /// <summary>
        /// Only the player class currently targeted by the magnet can collect, and only while the
        /// drop is grounded, the touched box is Terrain, and that player is neither knocked down
        /// nor killed.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);

            PlayerClassObj player = otherObj as PlayerClassObj;
            if (inAir == false && otherBox.Type == HitboxType.Terrain)
            {
                if (player != null)
                {
                    if (magnetTarget != null && magnetTarget.currentPlayerClass == player)
                    {
                        if (player != null && player.State != CharacterState.KnockedDown && !player.IsKilled)
                        {
                            Collect(player);
                        }
                    }
                }
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            // Drawn after base.Draw so the icon appears on top, offset by the scaled anchor to
            // line up with the background's origin.
            m_equipmentIcon.Position = this.Position - Anchor * Scale;
            m_equipmentIcon.Draw(camera, elapsedSeconds);
        }
    }
}
