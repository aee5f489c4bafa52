/*
 * Runs a stationary mine that arms, waits for a player and explodes. Once it has landed and
 * stopped and triggerTime has run out, Update plays the tell animation once and then loops the
 * action animation. Only after the tell ends does CheckEllipseCollision test each active player's
 * body hitboxes against a trigger ellipse centred on the shadow. Contact, or lifeSpan running out,
 * goes through NetExplode, which blocks a second explosion and either fizzles first or explodes at
 * once. Explode fires the blast projectile, scatters debris, kills the mine and shakes the screen.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using Tweener;
using static BlitNet;
using SpriteSystem2;
using cs.Blit;

namespace Brawler2D
{
    public class Enemy_Landmine_Basic : EnemyObj
    {
        /// <summary>
        /// This red circle sprite is scaled to the trigger ellipse and drawn each frame to show the
        /// trigger area.
        /// </summary>
        SpriteObj m_attackRadiusSprite;
        CDGEllipse m_triggerEllipse;

        protected float m_triggerEllipseWidth = 95f;
        protected float m_triggerEllipseWidthDrawAdd = 8f;
        protected float m_mineAttackDelay = 0.35f;
        protected float m_mineLifeSpan = 20f;
        protected Vector2 m_mineDistanceRandom = new Vector2(115f, 175f);
        protected float m_mineSpeed = 280f;
        protected float m_mineExplosionSize = 4;
        protected float m_mineTriggerDelay = 2;
        protected float m_mineEllipseOpacity = .4f;

        /// <summary>
        /// Set by NetExplode and cleared by Reset. While it is set, collision checks stop and
        /// further explode requests are ignored.
        /// </summary>
        private bool m_isExploding;

        private float m_triggerTime;
        public float triggerTime { get { return m_triggerTime; } set { m_triggerTime = value; } }

        private float m_lifeSpan;
        public float lifeSpan { get { return m_lifeSpan; } set { m_lifeSpan = value; } }

        /// <summary>
        /// This is false unless set, and while false this class ignores collision responses and
        /// hits; the minotaur subclass sets it to reach the base handling.
        /// </summary>
        public bool m_hittable;

        /// <summary>
        /// The getter always returns false whatever is assigned, although the setter still passes
        /// the value to the base.
        /// </summary>
        public override bool Collidable { get { return false; } set { base.Collidable = value; } }

        private bool m_addedToDrawList;

        public Enemy_Landmine_Basic(GameController game) : base(game, "Projectile_Mine_Container")
        {
            Name = "Landmine_Basic";
            m_objType = (int)EnemyType.Enemy_Landmine_Basic;

            showHealthBar = false;
            rigidBody = true;

            dropsGold = false;
        }

        public override IEnumerable<object> LoadContent()
        {
            // The sprite is created before the base content is enumerated. Because this is an
            // iterator, nothing here runs until a caller walks the sequence.
            m_attackRadiusSprite = new BrawlerSpriteObj("CircleRadiusSmall_Sprite")
            {
                Layer = 0f,
                Opacity = 1f,
                TextureColor = Color.Red,
            };

            foreach (var obj in base.LoadContent())
                yield return null;
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            shadowWidth = 20;
            collisionEllipseWidth = 0;
            shadowYOffset = 2;
            killCountable = false;
            isTargetable = false;

            isNotEnemy = true;

            lifeSpan = 99999;

            PlayAnimation("ActionStart", "ActionEnd", true, false);

            if (m_attackRadiusSprite != null)
            {
                m_triggerEllipse = new CDGEllipse();

                m_triggerEllipse.radiusX = m_triggerEllipseWidth;
                // With the default radius of 95, radiusY is about 35.8, which makes the ellipse
                // flat.
                m_triggerEllipse.radiusY = m_triggerEllipse.radiusX / 2.65f;

                m_attackRadiusSprite.Scale = Vector2.One;
                // Scales the sprite so its size matches the ellipse diameter. For example, a
                // sprite 100 wide gets an X scale of 190 / 100 = 1.9.
                m_attackRadiusSprite.Scale = new Vector2(m_triggerEllipse.radiusX * 2 / m_attackRadiusSprite.Bounds.Width, m_triggerEllipse.radiusY * 2 / m_attackRadiusSprite.Bounds.Height);
            }
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void Update(float elapsedSeconds)
        {
            // triggerTime counts down to zero before the mine may start its tell.
            if (triggerTime > 0)
            {
                triggerTime -= elapsedSeconds;
            }

            // The tell starts once the mine has landed, stopped moving and finished any animation.
            // The frame must still be before TellEnd, so the tell plays a single time.
            if (!inAir && CurrentSpeed == 0 && !IsAnimating && CurrentFrame < GetFrameFromLabel("TellEnd") && triggerTime <= 0)
            {
                PlayAnimation("TellStart", "TellEnd", false, false);
            }
            // After the tell stops on TellEnd, the mine switches to the looping action animation.
            // CheckEllipseCollision needs the frame past TellEnd, so this is the point where the
            // mine arms.
            if (triggerTime <= 0 && CurrentFrame == GetFrameFromLabel("TellEnd") && !IsAnimating)
            {
                PlayAnimation("ActionStart", "ActionEnd", true, false);
            }

            if (!m_isExploding)
                CheckEllipseCollision();

            if (!IsKilled && State != CharacterState.Dying)
            {
                // When lifeSpan runs out, the death path is requested every frame until the mine
                // is killed or dying. This class's RunDeathAnimation explodes without fizzling.
                if (lifeSpan > 0)
                {
                    lifeSpan -= elapsedSeconds;
                }
                else
                {

                    // start death animation
                    NotifyRunDeathAnimation(null);
                }
            }

            UpdateBlink(elapsedSeconds);
            UpdateColour(elapsedSeconds);
            UpdateShake(elapsedSeconds);

            // Keeps the ellipse and radius sprite on the shadow and queues the sprite for the
            // arena draw list.
            UpdateAttackEllipse(true);
        }

        public virtual void CheckEllipseCollision()
        {
            // The mine stays disarmed while triggerTime is pending or the frame has not passed
            // TellEnd.
            if (m_triggerTime > 0 || CurrentFrame <= GetFrameFromLabel("TellEnd")) return;

            PlayerManager playerManager = Game.PlayerManager;
            int playerCount = playerManager.activePlayerArray_count;

            for (int index = 0; index < playerCount; index++)
            {
                PlayerObj player = playerManager.activePlayerArray[index];
                PlayerClassObj classObj = player.currentPlayerClass;

                if (classObj != null)
                {
                    Hitbox[] hitboxes = classObj.HitboxesArray;
                    int hitboxCount = classObj.HitboxesCount;

                    for (int i = 0; i < hitboxCount; i++)
                    {
                        Hitbox hitbox = hitboxes[i];

                        // Only body hitboxes count. The first one inside the ellipse triggers a
                        // fizzle explosion and ends the search.
                        if (hitbox.Type == HitboxType.Body)
                        {
                            Rectangle bodyRect = hitbox.ToRect();

                            if (m_triggerEllipse.Intersects(bodyRect))
                            {
                                NetExplode(true);
                                return;
                            }
                        }
                    }
                }
            }
        }

        public override void NetExplode(bool fizzle)
        {
            // A mine explodes once per reset, and later calls from collision, knockdown or death
            // return here.
            if (m_isExploding) { return; }

            m_isExploding = true;

            if (fizzle)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_landmine_activate", this, false, false);
                // Explode is called by name when the fizzle animation ends, so the blast comes
                // only after that animation finishes.
                PlayAnimationThenFunction("FizzleStart", "FizzleEnd", this, "Explode");
            }
            else
            {
                Explode();
            }
            // The base NetExplode runs in both cases, after the local handling.
            base.NetExplode(fizzle);
        }

        public virtual void Explode()
        {
            ProjectileData data = new ProjectileData();
            data.SpriteName = "Projectile_Grenade_Explosion";
            data.canStun = true;
            data.forceKnockdown = true;
            data.Scale = new Vector2(m_mineExplosionSize, m_mineExplosionSize);
            data.Damage = damage;
            data.checkForSameTypes = true;
            data.destroyOnAnimationEnd = true;

            ProjectileObj proj = Game.ProjectileManager.FireProjectile(data, this);
            proj.collidesWithCharacterTerrainBox = true;
            proj.AnimationSpeed = 1f / 26;

            proj.Position = Position + new Vector2(0, 40);

            RunShatterAnimation(proj);

            proj.forceKnockdown = true;
            proj.knockdownSpeedMod = .935f;
            proj.knockdownDistanceMod = 1.1f;

            // The mine removes itself as soon as the blast has been spawned.
            Game.EnemyManager.KillEnemy(this);

            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            arenaScreen.ShakeScreen(.35f, new Vector2(6, 6));

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_explode", proj, false, false);

        }

        public void RunShatterAnimation(ProjectileObj targetObj)
        {
            CDGRect targetObjBounds = targetObj.AbsSpriteBounds;
            // Spawns 20 debris pieces at random points inside the blast sprite's bounds. Each
            // piece gets its own random ground level within the same vertical range.
            for (int i = 1; i <= 20; i++)
            {
                BrawlerSpriteObj piece = Game.SpriteManager.GetLayeredSprite("Debris_Piece" + RNG.get(409).RandomInt(1, 6));
                piece.Scale = new Vector2(1f);
                piece.applyBounce = true;
                piece.Layer = AbsLayer + 0.0001f;
                piece.disableAutoKill = true;
                piece.AccelerationY = RNG.get(410).RandomInt(-650, -400);
                piece.AccelerationX = RNG.get(411).RandomInt(-225, 225);
                piece.bounciness = 0.35f;
                piece.Position = new Vector2(RNG.get(412).RandomFloat(targetObjBounds.Left, targetObjBounds.Right), RNG.get(413).RandomFloat(targetObjBounds.Top, targetObjBounds.Bottom));
                piece.rotationSpeed = RNG.get(414).RandomInt(100, 200);

                // Unflipped pieces have their spin and horizontal push negated, so the direction
                // depends on the sprite's facing.
                if (piece.Flip == SpriteEffects.None)
                {
                    piece.rotationSpeed = -piece.rotationSpeed;
                    piece.AccelerationX = -piece.AccelerationX;
                }

                piece.groundLevel = RNG.get(415).RandomFloat(targetObjBounds.Top, targetObjBounds.Bottom);

                // After a delay of 1, each piece fades to zero opacity over 0.25. The end handler
                // then has the sprite manager destroy it.
                Tween.To(piece, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, piece);
            }
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (m_hittable)
                base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1f, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            if (!NetAcceptHit(damageObj))
            {
                return;
            }

            if (m_hittable)
                base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
        }

        public override void Knockdown(IDamageObj attacker)
        {
            // A knockdown does not knock the mine down; instead it requests the death path, which
            // explodes the mine.
            NotifyRunDeathAnimation(null);
        }

        public override void RunDeathAnimation(GameObj attacker)
        {
            // Death explodes the mine at once, with no fizzle delay.
            NetExplode(false);
        }

        private void UpdateAttackEllipse(bool addToDrawList)
        {
            m_triggerEllipse.x = shadowPosition.X;
            m_triggerEllipse.y = shadowPosition.Y;


            m_attackRadiusSprite.X = m_triggerEllipse.x;
            m_attackRadiusSprite.Y = m_triggerEllipse.y;

            if (addToDrawList)
            {
                AddToDrawList();
            }
        }

        private void AddToDrawList()
        {
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            if (!IsKilled && arenaScreen != null)
                arenaScreen.AddToDrawList(m_attackRadiusSprite);

            // The flag is set even when the sprite was not queued because the mine is killed or no
            // arena exists, and the set flag stops Draw from drawing the sprite itself.
            m_addedToDrawList = true;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Draw draws the radius sprite itself only when Update has not queued it since the
            // last draw. It then clears the flag, so the next Update must queue the sprite again.
            if (!m_addedToDrawList && !disableShaderEffects)
            {
                UpdateAttackEllipse(false);

                m_attackRadiusSprite.Draw(camera, elapsedSeconds);
            }
            m_addedToDrawList = false;
            base.Draw(camera, elapsedSeconds);
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            // Clearing m_isExploding lets a reused mine explode again.
            m_isExploding = false;
            triggerTime = 0;
            lifeSpan = 0;
            base.Reset(resetDeathState, stopAllTweens);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                DisposeHelper(m_attackRadiusSprite);
                m_attackRadiusSprite = null;
                base.Dispose();
            }
        }
    }
}
