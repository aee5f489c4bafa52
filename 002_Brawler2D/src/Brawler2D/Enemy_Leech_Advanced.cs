/*
 * A leech variant whose death sequence shows a red ellipse marking its blast radius before it
 * explodes. LoadContent creates the radius sprite before the base content loads. InitializeData
 * then works out the scale that fits the sprite to a 90 by 35 ellipse, stores it, and hides the
 * sprite at zero scale. The death logic calls DisplayExplosionEllipse, which tweens the sprite
 * open at the shadow. While the leech is dying but not yet killed, Update adds the sprite to the
 * arena's draw list each frame.
 */
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using InputSystem2;
using JalmeVik;
using static BlitNet;
using SpriteSystem2;

namespace Brawler2D
{
	public class Enemy_Leech_Advanced : Enemy_Leech_Basic
	{
        private SpriteObj m_explosionRadiusSprite;
        private CDGEllipse m_explosionEllipse;
        private Vector2 m_storedExplosionSpriteScale;

		public Enemy_Leech_Advanced(GameController game) : base(game)
		{
			this.Name = "Leech_Advanced";
			m_objType = 2;
			this.ChangeSprite("Enemy_Leech_Advanced");
		}

		public override System.Collections.Generic.IEnumerable<object> LoadContent()
		{
			// Created before the base content loads, so InitializeData, which checks for the
			// sprite, can size it.
			m_explosionRadiusSprite = new BrawlerSpriteObj("CircleRadiusSmall_Sprite");
            m_explosionRadiusSprite.Layer = 0.0f;
            m_explosionRadiusSprite.Opacity = 1f;
            m_explosionRadiusSprite.TextureColor = Color.Red;

			// Yields once for each step of the base loader, passing its progress through without
			// using the items.
			foreach (var item in base.LoadContent())
				yield return null;
		}

		protected override void InitializeData()
		{
			base.InitializeData();

            m_AttackMoveDistance = 175;

            // When the sprite doesn't exist yet, the ellipse and the stored scale are left unset.
            if (m_explosionRadiusSprite != null)
            {
                m_explosionEllipse = new CDGEllipse();
                m_explosionEllipse.radiusX = 90;
                m_explosionEllipse.radiusY = 35;

                // Scale is reset to One before Bounds is read. For example, bounds of 180 by 70
                // give a fitted scale of (180/180, 70/70) = (1, 1).
                m_explosionRadiusSprite.Scale = Vector2.One;
                m_explosionRadiusSprite.Scale = new Vector2(m_explosionEllipse.radiusX * 2 / m_explosionRadiusSprite.Bounds.Width, m_explosionEllipse.radiusY * 2 / m_explosionRadiusSprite.Bounds.Height);
                m_storedExplosionSpriteScale = m_explosionRadiusSprite.Scale;
                // The fitted scale is kept in m_storedExplosionSpriteScale, and the sprite is
                // hidden at zero scale until DisplayExplosionEllipse tweens it back.
                m_explosionRadiusSprite.Scale = Vector2.Zero;
            }
		}

		public override void InitializeDeathAnimationLogic()
		{
			LogicSet deathAnimationLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");

			LogicSet.Begin(deathAnimationLS);

			LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying));
			LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new RunFunctionAction(this, "DisplayExplosionEllipse"));

			LogicSet.Add(new PlayAnimationAction(this, "KODownEnd", "KODownEnd", false));
			LogicSet.Add(new DelayAction(0.75f));
            LogicSet.Add(new RunFunctionAction(this, "Blink", 0.2f, 1.5f, 0.05f));
            // Parallel, so the HUD shrinks while the blink runs instead of after it.
            LogicSet.Add(new TweenPropertyAction(m_enemyHUD, 0.15f, Tweener.Ease.Back.EaseIn, true, "ScaleX", 0), SequenceType.Parallel);
			LogicSet.Add(new DelayAction(0.65f));

            LogicSet.Add(new RunFunctionAction(this, "DropItems", false));
            LogicSet.Add(new RunFunctionAction(this, "ExplodeOnDeath"));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this));

			LogicSet.End();

			// The block built by the base is disposed before it is replaced with this sequence.
			m_deathAnimationLB.Dispose();
			m_deathAnimationLB = new LogicBlock(m_rng);
			m_deathAnimationLB.AddLogicSet(deathAnimationLS);
		}

		public override void Update(float elapsedSeconds)
		{
			base.Update(elapsedSeconds);

			// The sprite has to be queued every frame, for as long as the leech is dying and not
			// yet killed.
			if ((this.State == CharacterState.Dying) && IsKilled == false)
			{
                ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
                arenaScreen.AddToDrawList(this.m_explosionRadiusSprite);
			}
		}

        public void DisplayExplosionEllipse()
        {
            // Anchors the ellipse at the shadow, so the marker sits on the ground under the leech.
            m_explosionEllipse.x = shadowPosition.X;
            m_explosionEllipse.y = shadowPosition.Y;
            m_explosionRadiusSprite.Scale = Vector2.Zero;

            m_explosionRadiusSprite.X = m_explosionEllipse.x;
            m_explosionRadiusSprite.Y = m_explosionEllipse.y;
            Tween.To(m_explosionRadiusSprite, 0.15f, Ease.Back.EaseOut, "ScaleX", m_storedExplosionSpriteScale.X, "ScaleY", m_storedExplosionSpriteScale.Y);
        }

		public override void Dispose()
        {
			// The guard stops a second call from disposing the sprite or the base twice.
			if (!this.IsDisposed)
			{
                if (m_explosionRadiusSprite != null)
                    m_explosionRadiusSprite.Dispose();

                m_explosionRadiusSprite = null;

				base.Dispose();
			}
        }
	}
}
