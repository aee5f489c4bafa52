/*
 * A placed mine that waits on the ground, counts down a trigger timer, plays a tell animation and
 * then arms. Once armed, each Update tests a trigger ellipse against the body hitboxes of active
 * players. A touch calls NetExplode(true), which plays a fizzle animation and then calls Explode.
 * Explode spawns a scaled explosion projectile and shakes the screen. Running out of lifespan, or
 * being knocked down, leads to RunDeathAnimation, which explodes at once without the fizzle. Draw
 * moves the ellipse to the mine's X and shadow Y, so the collision check in Update uses the
 * position from the last Draw.
 */
using System;
using SpriteSystem2;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
	public class Enemy_Landmine_Expert : EnemyObj
	{
		/// <summary>
		/// Horizontal radius of the trigger ellipse; its vertical radius is this divided by 2.65,
		/// so 100 gives about 37.7.
		/// </summary>
		protected float m_triggerEllipseWidth = 100;

		protected float m_mineAttackDelay = 0.35f;
		protected float m_mineLifeSpan = 20;
		protected Vector2 m_mineDistanceRandom = new Vector2(115, 175);
		protected float m_mineSpeed = 280;
		protected float m_mineExplosionSize = 4;
		protected float m_mineTriggerDelay = 2;
		CDGEllipse m_triggerEllipse;
		/// <summary>
		/// Set by the first NetExplode call; it stops later triggers and repeat explosions until
		/// Reset.
		/// </summary>
		bool m_isExploding = false;
		/// <summary>
		/// When false, CollisionResponse and HitCharacter ignore incoming hits.
		/// </summary>
		public bool m_hittable;

		/// <summary>
		/// Arming delay in seconds; Update counts it down and the mine stays unarmed while it is
		/// above zero.
		/// </summary>
		private float m_triggerTime;
		public float triggerTime
		{
			get
			{
				return m_triggerTime;
			}
			set
			{
				m_triggerTime = value;
			}
		}

		private float m_lifeSpan;
		public float lifeSpan
		{
			get { return m_lifeSpan; }
			set { m_lifeSpan = value; }
		}

		public Enemy_Landmine_Expert(GameController game)
			: base(game, "Projectile_Mine_Container")
		{
			Name = "Landmine_Expert";
			m_objType = 111;
		}

		protected override void InitializeData()
		{
			base.InitializeData();

			shadowWidth = 20; collisionEllipseWidth = 0;
			shadowYOffset = 2;
			killCountable = false;
			isTargetable = false;
			isNotEnemy = true;

			lifeSpan = 99999;

			m_triggerEllipse = new CDGEllipse()
			{
				radiusX = m_triggerEllipseWidth,
			};
			m_triggerEllipse.radiusY = m_triggerEllipse.radiusX / 2.65f;

			PlayAnimation("ActionStart", "ActionEnd", true, false);
		}

		protected override void InitializeLogic()
		{
			base.InitializeLogic();

			//no ai logic needed!
		}

		public override void Update(float elapsedSeconds)
		{
			//ticking mines
			if (triggerTime > 0)
				triggerTime -= elapsedSeconds;

			// Starts the tell once the mine is grounded, stationary and idle on a frame before
			// TellEnd. The false loop flag makes it play only once.
			if (inAir == false && CurrentSpeed == 0 && IsAnimating == false && CurrentFrame < GetFrameFromLabel("TellEnd") && triggerTime <= 0)
			{
				PlayAnimation("TellStart", "TellEnd", false, false);
			}
			// After the tell stops on TellEnd, it switches back to the looping action animation.
			if (triggerTime <= 0)
			{
				if (CurrentFrame == GetFrameFromLabel("TellEnd") && IsAnimating == false)
				{
					PlayAnimation("ActionStart", "ActionEnd", true, false);
				}
			}

			if (m_isExploding == false)
				CheckEllipseCollision();

			//players place mines and they run out.
			if (IsKilled == false && State != Brawler2D.CharacterState.Dying)
			{
				// Each frame with lifespan at or below zero keeps requesting the death animation
				// until the state becomes Dying or killed.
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
			if (m_triggerTime > 0)
				return;
			// Armed only past the TellEnd frame, so a mine still showing its tell cannot go off.
			if (CurrentFrame <= GetFrameFromLabel("TellEnd"))
				return;
			PlayerManager playerMgr = this.Game.PlayerManager;
			Int32 activePlayersCount = playerMgr.activePlayerArray_count;
			for (int i = 0; i < activePlayersCount; i++)
			{
				PlayerObj player = playerMgr.activePlayerArray[i];
				PlayerClassObj playerClassObj = player.currentPlayerClass;
				if (playerClassObj == null)
					continue;
				Hitbox[] boxArray = playerClassObj.HitboxesArray;
				Int32 hitboxCount = playerClassObj.HitboxesCount;
				for (int j = 0; j < hitboxCount; j++)
				{
					Hitbox box = boxArray[j];
					if (box.Type == HitboxType.Body)
					{
						Rectangle boxRect = box.ToRect();
						if (m_triggerEllipse.Intersects(boxRect))
						{
							NetExplode(true);
							// The first matching body hitbox ends the scan, because NetExplode
							// needs to run only once.
							return;
						}
					}
				}
			}
		}

		public override void NetExplode(bool fizzle)
		{
			// A repeat call returns early, so a second trigger or a death during the fizzle cannot
			// spawn a second explosion.
			if (m_isExploding)
				return;
			m_isExploding = true;
			if (fizzle)
				PlayAnimationThenFunction("FizzleStart", "FizzleEnd", this, "Explode");
			else
				Explode();
			base.NetExplode(fizzle);
		}

		public void Explode()
		{
			var data = new ProjectileData();
			data.SpriteName = "Projectile_Grenade_Explosion";
			data.canStun = true;
			data.forceKnockdown = true;
			data.Scale = new Vector2(m_mineExplosionSize, m_mineExplosionSize);
			data.Damage = damage;
			data.checkForSameTypes = true;
			data.destroyOnAnimationEnd = true;
            ProjectileObj projObj = Game.ProjectileManager.FireProjectile(data, this);
			projObj.collidesWithCharacterTerrainBox = true;
			// Slows the explosion animation to 0.05 × 0.7692307 ≈ 0.0385. With
			// destroyOnAnimationEnd set, this also sets how long the blast lasts.
			projObj.AnimationSpeed = 0.05f * 0.7692307f;
			projObj.Position = Position + new Vector2(0, 40);
			((Game.ScreenManager.CurrentScreen) as BrawlerScreen).ShakeScreen(0.35f, new Vector2(3, 3));
		}

		public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
		{
			if (m_hittable == false)
				return;
			base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
		}

		public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, Boolean applyModsToDmgOverride = false, Boolean forceHit = false)
		{
			// NetAcceptHit is checked before the hittable flag, so it runs even when the hit is
			// then ignored.
			if (!NetAcceptHit(damageObj))
				return;
			if (m_hittable == false)
				return;
			base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
		}
		public override void Knockdown(IDamageObj attacker)
		{
			// A knockdown does no knockback. It goes straight to the death path, which explodes
			// the mine.
			NotifyRunDeathAnimation(null);
		}

		public override void RunDeathAnimation(GameObj attacker)
		{
			// Explodes immediately with no fizzle, and base.RunDeathAnimation is not called.
			NetExplode(false);
		}

		public override void Draw(Camera2D camera, Single elapsedSeconds)
		{
			base.Draw(camera, elapsedSeconds);
			m_triggerEllipse.x = this.X;
			m_triggerEllipse.y = shadowPosition.Y;
			if (IsKilled == false)
			{
				// Scales the shared circle texture so that its width and height match the ellipse
				// diameters, and draws it at 10% white as a visible trigger zone.
				var scaleVector = new Vector2(m_triggerEllipse.radiusX * 2 / GameController.GenericCircle.Width, m_triggerEllipse.radiusY * 2 / GameController.GenericCircle.Height);

				camera.Draw(GameController.GenericCircle, new Vector2(m_triggerEllipse.x, m_triggerEllipse.y),
				null, Color.White * 0.1f, 0, new Vector2(250, 250), scaleVector, SpriteEffects.None, 1);
			}
		}

		public override void Reset(bool resetDeathState, Boolean stopAllTweens = true)
		{
			m_isExploding = false;
			triggerTime = 0;
			lifeSpan = 0;

			base.Reset(resetDeathState, stopAllTweens);
		}
	}
}
