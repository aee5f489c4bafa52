/*
 * A non-hostile prop that shows a hologram symbol chosen by its Tag and reacts when a player hits
 * it or uses it from close by. Changing Tag swaps the symbol's image, or hides the symbol when Tag
 * is empty. Each frame, players standing in a box around the shadow get an input prompt and a
 * context object. That object calls TriggerDelegate by name, which takes the same route as a hit.
 * If no alt response delegate is set, the route is TriggerSymbol, which flashes the symbol, plays
 * a sound and passes Tag to a PromGateScreen; otherwise the delegate gets the player.
 */
using System;
using Microsoft.Xna.Framework;
using static BlitNet;
using JalmeVik;
using InputSystem2;
using SpriteSystem2;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
	public class Enemy_Prometheus_Computer : EnemyObj
	{
		private BrawlerContainerObj m_symbolSprite;
        private CDGRect m_inputCheckRect;
        private ContextSensitiveObj m_inputSymbolContextObj;

        /// <summary>
        /// When true, only the host player gets the input prompt.
        /// </summary>
        public bool hostOnly { get; set; }
        public bool disableInput { get; set; }


		public delegate void AltResponseHandler(PlayerObj controllingPlayer);
		/// <summary>
		/// When set, it replaces TriggerSymbol in both the hit path and the context-input path.
		/// </summary>
		public AltResponseHandler m_altResponseDelegate;

		public AltResponseHandler altResponseMethod
		{
			get { return m_altResponseDelegate; }
			set { m_altResponseDelegate = value; }
		}

		// Set to false, symbol won't react
		public bool computerActive { get; set; }

		public override string Tag
		{
			get { return base.Tag; }
			set 
			{ 
				base.Tag = value; 
				// Setting Tag rebuilds the symbol at once. Before LoadContent, InitializeSymbol
				// does nothing because the sprite is null.
				InitializeSymbol();
			}
		}

		public BrawlerContainerObj symbolSprite
		{
			get { return m_symbolSprite; }
		}

		public Enemy_Prometheus_Computer(GameController game) : base(game, "Computer_Character")
		{
			this.Name = "Prometheus_Computer";
			
			m_objType = 115;

			killCountable = false;
            isNotEnemy = true;
			showHealthBar = false;
			terrainCollidable = false;
			ellipseCollidable = false;
			computerActive = true;
			isTargetable = false;
			weaponCollidable = false;
			dropsGold = false;

            armorSFXStrength = 2;
		}

		public override System.Collections.Generic.IEnumerable<object> LoadContent()
		{
			m_symbolSprite = new BrawlerContainerObj("PromSymbol_Hologram_Container_01");
			m_symbolSprite.AnimationSpeed = 1.0f / 20;
			m_symbolSprite.TextureColor = Color.GreenYellow;
			m_symbolSprite.Opacity = 0.6f;
			// Applies any Tag that was set before the sprite existed.
			InitializeSymbol();

            m_inputSymbolContextObj = new ContextSensitiveObj();
            // The context object calls TriggerDelegate on this computer when a player uses it.
            m_inputSymbolContextObj.method1Name = "TriggerDelegate";
            m_inputSymbolContextObj.methodObject1 = this;
            m_inputSymbolContextObj.useGetItemAnimation = false;

			foreach (var item in base.LoadContent())
				yield return null;
		}

		protected override void InitializeData()
		{
			base.InitializeData();

			shadowWidth = 45;
			collisionEllipseWidth = this.shadowWidth;
			shadowYOffset = -5;
            // The size is fixed here, and the position is set every frame in
            // UpdateInputCollisions.
            m_inputCheckRect = new CDGRect(0, 0, 100, 115);
            killCountable = false;
            this.LockFlip = true;
		}

		private void InitializeSymbol()
		{
			if (m_symbolSprite != null)
			{
				// Child 3 of the container gets the sprite named "PromSymbol_" + Tag +
				// "_Hologram_01". For example, Tag "Fire" loads "PromSymbol_Fire_Hologram_01".
				if (Tag != "" && Tag != null)
				{
					var prometheusSymbol = m_symbolSprite.GetChildAt(3) as SpriteObj;
					prometheusSymbol.ChangeSprite("PromSymbol_" + Tag + "_Hologram_01");
					
					m_symbolSprite.Visible = true;
				}
				else
				{ m_symbolSprite.Visible = false; }

				m_symbolSprite.PlayAnimation(true, false);
			}
		}

		public override void PauseAnimation()
		{
			if (m_symbolSprite != null)
				m_symbolSprite.PauseAnimation();
			base.PauseAnimation();
		}

		public override void ResumeAnimation()
		{
			if (m_symbolSprite != null)
				m_symbolSprite.ResumeAnimation();
			base.ResumeAnimation();
		}

		public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
		{
			// An inactive computer ignores hits entirely, so there is no effect and no hit-list
			// entry.
			if (computerActive == false)
			{ return; }

			bool pass = AcceptHit(damageObj, forceHit);

			if (pass)
			{
                // Runs only after AcceptHit has passed, so the network check is never reached for
                // rejected hits.
                if (!NetAcceptHit(damageObj))
                    return;
                
                BrawlerSpriteObj hitEffect = (BrawlerSpriteObj)Game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
				hitEffect.Position = impactPt;
				hitEffect.Layer = this.Layer + 0.001f;
				hitEffect.lockLayer = true;
				hitEffect.Scale = new Vector2(2, 2);
				hitEffect.PlayAnimation(false);
                
                // The attacker is recorded, and UpdateHitList ages these entries in Update.
                AddToHitList(damageObj);

				PlayerClassObj playerClassObj = damageObj as PlayerClassObj;
				ProjectileObj projectileObj = damageObj as ProjectileObj;
				// A projectile counts as its source player class, so shots can work the computer
				// too.
				if (playerClassObj == null && projectileObj != null)
				{
					playerClassObj = projectileObj.SourceObj as PlayerClassObj;
				}

				if (m_altResponseDelegate == null)
				{
					TriggerSymbol();
				}
				else
				{
					// With a delegate set, a hit whose owner can't be traced to a player class is
					// only logged.
					if (playerClassObj != null)
					{
						m_altResponseDelegate(playerClassObj.player);
					}
					else
					{
						System.Console.WriteLine("Cannot invoke prometheus computer. Player not found");
					}
				}
			}
		}

        public void TriggerDelegate()
        {
            if (m_altResponseDelegate == null)
            {
                TriggerSymbol();
            }
            else
            {
                // contextPlayer is read from the shared context object to decide who gets the
                // delegate call.
                if (m_inputSymbolContextObj.contextPlayer != null)
                {
                    m_altResponseDelegate(m_inputSymbolContextObj.contextPlayer);
                }
                else
                {
                    System.Console.WriteLine("Cannot invoke prometheus computer. Player not found");
                }
            }
        }

		public override void Update(float elapsedSeconds)
		{
			// The white flash from TriggerSymbol lasts until this counter drops to zero, and then
			// the colour goes back to GreenYellow.
			if (m_symbolColourCounter > 0)
			{
				m_symbolColourCounter -= elapsedSeconds;
				if (m_symbolColourCounter <= 0)
					m_symbolSprite.TextureColor = Color.GreenYellow;
			}

            UpdateInputCollisions();
            UpdateHitList(elapsedSeconds);
		}

        private void UpdateInputCollisions()
        {
            if (disableInput)
                return;

            // The box is 100 by 115 and centred on the shadow horizontally. With the shadow at
            // (500, 300) it spans x 450 to 550 and y 260 to 375.
            m_inputCheckRect.X = shadowPosition.X - m_inputCheckRect.Width / 2;
            m_inputCheckRect.Y = shadowPosition.Y - 40;

            PlayerManager playerManager = Game.PlayerManager;
            int num = playerManager.activePlayerArray_count;
            for (int i = 0; i < num; i++)
            {
                PlayerObj playerObj = playerManager.activePlayerArray[i];
                if (!hostOnly || playerObj.isHost)
                {
                    // The player's shadow position is what gets tested. This code sets the prompt
                    // flag and the context object only when they apply and never clears them.
                    if (m_inputCheckRect.Contains(playerObj.currentPlayerClass.shadowPosition))
                    {
                        playerObj.displayInputIcon = true;
                        playerObj.contextObj = m_inputSymbolContextObj;
                    }
                }
            }
        }

		/// <summary>
		/// Seconds left in the white flash, counted down in Update.
		/// </summary>
		float m_symbolColourCounter = 0;
		public void TriggerSymbol()
		{
			m_symbolSprite.TextureColor = Color.White;
			m_symbolColourCounter = 0.1f;

			// Input
			GameController.soundManager.PlayEvent("event:/SFX/Props/PromComputer/sfx_promcom_input", this, false, false);
			
			// Operations
			PromGateScreen currentScreen = Game.ScreenManager.CurrentScreen as PromGateScreen;
			// The gate screen is told about Tag only when it is the current screen; the flash and
			// the sound happen either way.
			if (currentScreen != null)
			{
				currentScreen.TriggerSymbol(this.Tag);
			}
		}

		public void TurnOffComputer()
		{
            // Stops the input prompts, but computerActive is left as it is, so hits still
            // register.
            disableInput = true;
			// Over 0.2 s the symbol squashes to zero height while stretching to three times its
			// width.
			Tween.To(m_symbolSprite, 0.2f, Tweener.Ease.Back.EaseIn, "ScaleY", 0);
			Tween.To(m_symbolSprite, 0.2f, Tweener.Ease.Back.EaseIn, "ScaleX", 3);
		}

		public override void Draw(Camera2D camera, float elapsedSeconds)
		{
			base.Draw(camera, elapsedSeconds);
			// The symbol follows the computer each draw, 50 units above it on the same layer.
			m_symbolSprite.Position = this.Position;
			m_symbolSprite.Layer = this.Layer;
			m_symbolSprite.Y -= 50;
			m_symbolSprite.Draw(camera, elapsedSeconds);
		}

		public override void Dispose()
		{
			if (this.IsDisposed == false)
			{
				// The delegate reference is dropped so the computer doesn't keep whatever object
				// it points to alive.
				m_altResponseDelegate = null;

				DisposeHelper(m_symbolSprite);
				m_symbolSprite = null;

                DisposeHelper(m_inputSymbolContextObj);
                m_inputSymbolContextObj = null;

				base.Dispose();
			}
		}
	}
}
