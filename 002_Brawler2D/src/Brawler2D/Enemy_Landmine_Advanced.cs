/*
 * A landmine that counts as neither an enemy, a kill nor a target, and that arms itself and then
 * explodes when a player's body hitbox touches its trigger ellipse. Update counts down the trigger
 * delay and then plays the tell animation once. When the tell ends, it loops the action animation.
 * That moves the frame past TellEnd, which is what lets CheckEllipseCollision fire. Draw moves the
 * ellipse to the mine's X and shadow Y, so collision checks use the position from the last draw.
 * Running out of lifeSpan, a knockdown or a death animation all lead to NetExplode, which lets
 * only one explosion happen until Reset clears the flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using JalmeVik;
using static BlitNet;
using SpriteSystem2;

namespace Brawler2D
{
	public class Enemy_Landmine_Advanced : EnemyObj
	{
		protected float m_triggerEllipseWidth = 100;
		protected float m_mineAttackDelay = 0.35f;
		protected float m_mineLifeSpan = 20;
		private float m_lifeSpan;

		protected Vector2 m_mineDistanceRandom = new Vector2(115, 175);
		protected float m_mineSpeed = 280;
		protected float m_mineExplosionSize = 4;
		private CDGEllipse m_triggerEllipse;
        public bool m_hittable = false;
        private bool m_isExploding = false;

		protected float m_mineTriggerDelay = 2;
		private float m_triggerTime = 0;

		public float triggerTime
		{
			get { return m_triggerTime; }
			set { m_triggerTime = value; }
		}
        public float lifeSpan
        {
            get { return m_lifeSpan; }
            set { m_lifeSpan = value; }
        }

		public Enemy_Landmine_Advanced(GameController game) : base(game, "Projectile_Mine_Container")
		{
			this.Name = "Landmine_Advanced";
			
			m_objType = 110;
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
			
			m_triggerEllipse = new CDGEllipse();
			m_triggerEllipse.radiusX = m_triggerEllipseWidth;
			// The ellipse is flattened for the ground plane: with a width of 100, radiusY is about
			// 37.7.
			m_triggerEllipse.radiusY = m_triggerEllipse.radiusX / 2.65f;

			PlayAnimation("ActionStart", "ActionEnd", true);
		}

		protected override void InitializeLogic()
		{
			base.InitializeLogic();
		}

		public override void Update(float elapsedSeconds)
		{	
			if (m_triggerTime > 0)
				m_triggerTime -= elapsedSeconds;
			
			// The tell starts only when the mine is grounded, stopped, not animating, short of
			// TellEnd and past its trigger delay, so it plays once rather than restarting every
			// frame.
			if (inAir == false && CurrentSpeed == 0 && this.IsAnimating == false 
				&& this.CurrentFrame < this.GetFrameFromLabel("TellEnd") && m_triggerTime <= 0)
				PlayAnimation("TellStart", "TellEnd", false);

			// After the tell stops on TellEnd, the looping action animation moves the frame past
			// TellEnd, which arms the collision check.
			if (m_triggerTime <= 0 && this.CurrentFrame == this.GetFrameFromLabel("TellEnd") && this.IsAnimating == false)
				PlayAnimation("ActionStart", "ActionEnd", true);

			if (!m_isExploding)
			{
				CheckEllipseCollision();
			}

            if (!IsKilled && this.State != CharacterState.Dying)
            {
                // lifeSpan starts at 99999 and drops by elapsed seconds each update; at zero or
                // below the mine goes through the death path and explodes.
                if (lifeSpan > 0)
                    lifeSpan -= elapsedSeconds;
                else
                    NotifyRunDeathAnimation(null);
            }

            UpdateBlink(elapsedSeconds);
            UpdateColour(elapsedSeconds);
            UpdateShake(elapsedSeconds);
		}

		public virtual void CheckEllipseCollision()
		{
			// The mine is still disarmed while the trigger delay is running or the frame has not
			// passed TellEnd.
			if (m_triggerTime > 0 || this.CurrentFrame <= this.GetFrameFromLabel("TellEnd"))
			{ return; }

			PlayerManager playerManager = Game.PlayerManager;
			int num = playerManager.activePlayerArray_count;
			for (int i = 0; i < num; i++)
			{
				PlayerObj playerObj = playerManager.activePlayerArray[i];
				PlayerClassObj playerClassObj = playerObj.currentPlayerClass;
				if (playerClassObj != null)
				{
					Hitbox[] hitboxesArray = playerClassObj.HitboxesArray;
					int hitboxesCount = playerClassObj.HitboxesCount;
					for (int j = 0; j < hitboxesCount; j++)
					{
						Hitbox hitbox = hitboxesArray[j];
						if (hitbox.Type == HitboxType.Body)
						{
							Rectangle rect = hitbox.ToRect();
							if (m_triggerEllipse.Intersects(rect))
							{
								// The first body hitbox found triggers a fizzle explosion, and the
								// return stops any further checks that frame.
								this.NetExplode(true);
								return;
							}
						}
					}
				}
			}
		}

		public override void NetExplode(bool fizzle)
		{
			// Guard against multiple explosions
			if (m_isExploding == true)
			{ return; }
			// The flag is set before any animation starts, so calls made during the fizzle are
			// ignored.
			m_isExploding = true;
			if (fizzle == true)
				this.PlayAnimationThenFunction("FizzleStart", "FizzleEnd", this, "Explode");
			else
				Explode();
			base.NetExplode(fizzle);
		}

		public void Explode()
		{
			ProjectileData pd;
			pd = default(ProjectileData);
			pd.SpriteName = "Projectile_Grenade_Explosion";
			pd.canStun = true;
			pd.forceKnockdown = true;
			pd.Scale = new Vector2(m_mineExplosionSize, m_mineExplosionSize);
			pd.Damage = this.damage;
			pd.checkForSameTypes = true;
			pd.destroyOnAnimationEnd = true;
			ProjectileObj projectile = this.Game.ProjectileManager.FireProjectile(pd, this, false, null);
			projectile.collidesWithCharacterTerrainBox = true;
			// Sets a slow playback rate of about 0.038.
			projectile.AnimationSpeed = 0.2f / 5.2f;
			// The blast is placed 40 pixels below the mine's position.
			projectile.Position = this.Position + new Vector2(0, 40);
			(this.Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.35f, new Vector2(3, 3));
		}

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            if (m_hittable)
                base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            // NetAcceptHit is checked before m_hittable, so a refused hit never reaches the base
            // handling.
            if (!NetAcceptHit(damageObj))
                return;

            if (m_hittable)
                base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
        }

        public override void Knockdown(IDamageObj attacker)
        {
            // A knockdown kills the mine, which leads through RunDeathAnimation to an explosion
            // without a fizzle.
            NotifyRunDeathAnimation(null);
        }

        public override void RunDeathAnimation(GameObj attacker)
        {
            NetExplode(false);
        }

		public override void Draw(Camera2D camera, float elapsedSeconds)
		{
			base.Draw(camera, elapsedSeconds);
			m_triggerEllipse.x = this.X;
			m_triggerEllipse.y = shadowPosition.Y;

			if (IsKilled == false)
			{
				// Scales the shared circle texture so it spans the ellipse's diameters, for
				// example 200 by about 75 pixels, drawn at 10% white.
				Vector2 scale = new Vector2(m_triggerEllipse.radiusX * 2 / GameController.GenericCircle.Width, m_triggerEllipse.radiusY * 2 / GameController.GenericCircle.Height);
				camera.Draw(GameController.GenericCircle, new Vector2(m_triggerEllipse.x, m_triggerEllipse.y), new Rectangle?(), Color.White * 0.1f, 0, new Vector2(250, 250), scale, SpriteEffects.None, 1);
			}
		}

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            m_isExploding = false;
            m_triggerTime = 0f;
            m_lifeSpan = 0f;
            base.Reset(resetDeathState, stopAllTweens);
        }
	}
}
