/*
 * A hittable signpost that, when struck by a player or a player's projectile, spins, plays hit
 * sounds and a hit sprite, and fades in a paper text box above itself showing text looked up from
 * its Tag. HitCharacter filters hits and hands them to NoDisplaySign, which forwards to Net.Master
 * and calls DisplaySign only when a player is known and no fade is running. The flags
 * m_displayVisible and m_isAppearing are shared across methods: DisplaySign sets both, HideSign
 * clears the first, and the DisableEffect tween handler clears the second. Update counts down the
 * display timer and keeps the box anchored above the post every frame. A tiny variant reuses the
 * same sprite sheet with a smaller shadow and starts invisible.
 */
using System;
using JalmeVik;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Brawler2D;

namespace Brawler2D
{
    public class Enemy_Signpost_Basic : EnemyObj
    {
        private PlayerActionTextObj m_textObj;
        /// <summary>
        /// Seconds left before the box auto-hides; every NoDisplaySign call resets it to
        /// m_signDisplayDuration.
        /// </summary>
        private float m_textDisplayCounter;

        protected float m_signTextDisplayHeight = 5;
        public bool m_displayVisible;
        /// <summary>
        /// Opacity used when nothing overlaps the box; m_signOpacityOnBlock is used instead while a
        /// player or another enemy overlaps it.
        /// </summary>
        protected float m_signOpacityDefault = 0.85f;
        protected float m_signOpacityOnBlock = 0.85f;
        protected float m_signDisplayDuration = 4;

        private BrawlerContainerObj m_signSprite;
        /// <summary>
        /// True while a fade-in or fade-out tween is running; it blocks new displays, HideSign and
        /// the overlap check until DisableEffect clears it.
        /// </summary>
        public bool m_isAppearing;
        /// <summary>
        /// Unzoomed scale captured in LoadContent; dividing it by camera zoom keeps the box a
        /// constant screen size, e.g. 0.65 at zoom 2 gives 0.325.
        /// </summary>
        private Vector2 m_storedSignScale;

        /// <summary>
        /// Fixed anchor for the box's Y in Update, read from the bounds once initialization has
        /// stopped the animation.
        /// </summary>
        private float m_firstFrameTop;

        public Enemy_Signpost_Basic(GameController game)
          : base(game, "Sign_Character")
        {
            Name = "Signpost_Basic";
            m_objType = (int)EnemyType.Enemy_Signpost_Basic;
            killCountable = false;
            isNotEnemy = true;
            showHealthBar = false;
            spawnLimitCountable = false;
            dropsGold = false;
            m_hitEvent = "event:/SFX/Props/Other/sfx_prop_signpost_hit_spin";
        }

        public override IEnumerable<object> LoadContent()
        {
            // The text object exists from load time but is only added to the TextManager when
            // DisplaySign runs.
            m_textObj = new PlayerActionTextObj("LoveYa15");
            m_textObj.FontSize = 8f;
            m_textObj.WordWrap = 250;

            m_textObj.TextureColor = Color.Black;
            m_textObj.TextAlign = TextAlign.Center;
            m_textObj.WidthAnchorAlign = WidthAlign.Center;

            m_signSprite = new BrawlerContainerObj("TextBox_Paper_Container");
            m_signSprite.Visible = false;
            m_signSprite.disableAutoKill = true; //so that it doesnt destroy itself when flickering off.
            m_signSprite.lockLayer = true;
            m_signSprite.Layer = 1.0f;
            m_signSprite.Scale = new Vector2(0.65f, 0.65f);
            // Stored before any zoom division, so it stays the reference scale for Draw,
            // DisplaySign and the text scale in Update.
            m_storedSignScale = m_signSprite.Scale;

            // Runs the base loading step by step, yielding null once for each base step.
            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            shadowWidth = 60;
            collisionEllipseWidth = 60;
            shadowYOffset = 26;

            // The post stays still and unflipped until a hit plays its spin animation.
            StopAnimation();
            killCountable = false;
            LockFlip = true;

            m_firstFrameTop = AbsBounds.Top;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit=false)
        {
            // A hit must pass both AcceptHit and NetAcceptHit before it is recorded; UpdateHitList
            // in Update then ages the hit list.
            bool accepted = AcceptHit(damageObj, forceHit);

            if (accepted)
            {
                if (!NetAcceptHit(damageObj))
                {
                    return;
                }

                AddToHitList(damageObj);

                // While the box is shown, accepted hits are recorded but cause no spin, sound or
                // new display.
                if (!m_displayVisible)
                {
                    // The player is either the damage object itself or, for a projectile, its
                    // SourceObj.
                    PlayerClassObj playerClass = damageObj as PlayerClassObj;
                    if (playerClass == null)
                    {
                        ProjectileObj p = damageObj as ProjectileObj;
                        if (p != null)
                        {
                            playerClass = p.SourceObj as PlayerClassObj;
                        }
                    }

                    if(playerClass == null)
                    {
                        Console.WriteLine("cannot display sign.  Object that hit sign was not player.  It was " + damageObj);
                    }

                    // Still called with a null player, so the spin and sounds play but DisplaySign
                    // is skipped.
                    NoDisplaySign(playerClass, impactPt, m_isAppearing);
                }
            }
        }

        public void NoDisplaySign(PlayerClassObj playerClass, Vector2 impactPt, bool isAppearing)
        {
            Net.Master.NoDisplaySign(this, playerClass, impactPt, isAppearing);

            GameController.soundManager.PlayEvent(m_hitEvent, this, false, false);

            BrawlerSpriteObj hitEffect = Game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
            hitEffect.Position = impactPt;
            hitEffect.Layer = Layer + 0.001f;
            hitEffect.lockLayer = true;
            hitEffect.Scale = new Vector2(2.0f, 2.0f);
            hitEffect.PlayAnimation(false, false);

            // Plays HitStart then HitEnd, then calls GoToFrame with 1 to return the post to rest.
            PlayAnimationThenFunction("HitStart", "HitEnd", this, "GoToFrame", 1);

            string sfx = "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_melee_1";

            m_hitSFX = GameController.soundManager.PlayEvent(sfx, this, false, false);
            GameController.soundManager.PlayEvent("event:/SFX/Props/Other/sfx_prop_signpost_spin", this, false, false);
            m_textDisplayCounter = m_signDisplayDuration;

            // isAppearing stops a second display from starting while a fade tween is still
            // running.
            if (playerClass != null && !isAppearing)
            {
                DisplaySign(playerClass.player);
            } 
        }

        public void DisplaySign(PlayerObj player)
        {
            m_displayVisible = true;
            m_isAppearing = true;

            m_signSprite.Scale = m_storedSignScale * 1.0f / player.game.Camera.Zoom;
            CDGRect signAbsBounds = m_signSprite.AbsBounds;

            // Added at opacity 0, then tweened to the default opacity over 0.25 seconds together
            // with the text.
            m_game.SpriteManager.AddNonResourcePooledObj(SpriteEnum.ContainerFG, m_signSprite);
            m_signSprite.X = X;

            m_signSprite.Opacity = 0;

            m_textObj.Scale = Vector2.One;
            m_game.TextManager.AddNonResourcePooledTextObj(TextEnum.Text, m_textObj);
            m_textObj.player = player;
            // The shown text is the localized string for this post's Tag.
            m_textObj.Text = LocaleBuilder.getString(Tag, m_textObj);
            m_textObj.Opacity = 0;
            m_textObj.X = m_signSprite.X;
            Tweener.Tween.To(m_textObj, .25f, Tweener.Tween.EaseNone, "Opacity", m_signOpacityDefault);
            Tweener.Tween.To(m_signSprite, .25f, Tweener.Tween.EaseNone, "Opacity", m_signOpacityDefault);


            // A second paper container starts at the post's width just above it, then grows and
            // moves to the box's scale and position while fading to 0.7; its end handler
            // DisableEffect releases it and ends the appearing phase.
            BrawlerContainerObj topEffect = m_game.SpriteManager.GetFGContainer("TextBox_Paper_Container");
            // E.g. a post 60 wide and a container 300 wide gives 0.2, so the effect starts as wide
            // as the post.
            float scaleFactor = Bounds.Width / topEffect.Bounds.Width;
            topEffect.Scale = new Vector2(scaleFactor, scaleFactor);
            topEffect.Position = Position - new Vector2(0, topEffect.Bounds.Height);
            topEffect.disableAutoKill = true;
            topEffect.Opacity = 0;
            Tweener.Tween.To(topEffect, .25f, Tweener.Tween.EaseNone, "ScaleX", m_signSprite.ScaleX, "ScaleY", m_signSprite.ScaleY, "X", m_signSprite.X, "Y", m_signSprite.Y, "Opacity", 0.7f);
            Tweener.Tween.AddEndHandlerToLastTween(this, "DisableEffect", topEffect);

        }

        /// <summary>
        /// Hands the effect back to normal auto-kill and deactivates it; clearing m_isAppearing
        /// re-enables HideSign and the overlap check.
        /// </summary>
        public void DisableEffect(BrawlerContainerObj obj)
        {
            obj.disableAutoKill = false;
            obj.Active = false;
            m_isAppearing = false;
        }

        public void HideSign()
        {
            // Only hides a fully shown box; during a fade the call does nothing.
            if (m_displayVisible && !m_isAppearing)
            {
                m_isAppearing = true;
                m_displayVisible = false;
                Tweener.Tween.To(m_textObj, .25f, Tweener.Tween.EaseNone, "Opacity", 0f);
                // The end handlers remove the text and box from their managers once the 0.2–0.25
                // second fades finish.
                Tweener.Tween.AddEndHandlerToLastTween(m_game.TextManager, "DestroyNonResourcePooledTextObj", TextEnum.Text, m_textObj);
                Tweener.Tween.To(m_signSprite, .25f, Tweener.Tween.EaseNone, "Opacity", 0f);
                Tweener.Tween.AddEndHandlerToLastTween(m_game.SpriteManager, "DestroyNonResourcePooledObj", SpriteEnum.ContainerFG, m_signSprite);

                // The reverse effect: it starts at the box's size and position and shrinks back
                // onto the post while fading out.
                BrawlerContainerObj topEffect = m_game.SpriteManager.GetFGContainer("TextBox_Paper_Container");
                float scaleFactorInit = m_signSprite.Bounds.Width / topEffect.Bounds.Width;
                float scaleFactorFinal = Bounds.Width / topEffect.Bounds.Width;
                topEffect.Scale = new Vector2(scaleFactorInit, scaleFactorInit);
                topEffect.Position = m_signSprite.Position;
                topEffect.disableAutoKill = true;
                topEffect.Opacity = 0.7f;
                Tweener.Tween.To(topEffect, .2f, Tweener.Tween.EaseNone, "ScaleX", scaleFactorFinal, "ScaleY", scaleFactorFinal, "X", X, "Y", Y, "Opacity", 0f);
                Tweener.Tween.AddEndHandlerToLastTween(this, "DisableEffect", topEffect);
            }
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_textDisplayCounter > 0)
            {
                m_textDisplayCounter -= elapsedSeconds;

                if (m_textDisplayCounter <= 0 && m_displayVisible)
                {
                    HideSign();
                }
            }

            // The overlap check runs only while the box is fully shown, not during fades.
            if (m_displayVisible && !m_isAppearing)
            {
                CheckBoundsCollision();
            }

            // Positioning runs every frame even while hidden, so the box is already in place when
            // it fades in.
            CDGRect signAbsBounds = m_signSprite.AbsBounds;
            // The text follows the box's zoom scaling, e.g. zoom 2 halves the box scale, so the
            // text scale becomes 0.5.
            m_textObj.Scale = Vector2.One * (m_signSprite.Scale / m_storedSignScale);
            // The text sits 60 box-scaled units below the box's top edge.
            m_textObj.Y = signAbsBounds.Top + 60 * m_signSprite.ScaleX;
            m_signSprite.X = X;
            // E.g. first-frame top 100 and box height 80 gives Y = 100 − 40 + 5 = 65.
            m_signSprite.Y = m_firstFrameTop - signAbsBounds.Height / 2 + m_signTextDisplayHeight;

            UpdateHitList(elapsedSeconds);
        }

        /// <summary>
        /// Resets both opacities to the default, then switches them to the blocked opacity on the
        /// first overlap with an active player or another arena enemy, and returns.
        /// </summary>
        public void CheckBoundsCollision()
        {
            m_signSprite.Opacity = m_signOpacityDefault;
            m_textObj.Opacity = m_signOpacityDefault;

            CDGRect signAbsBounds = m_signSprite.AbsBounds;
            //Players
            int count = Net.pm.activePlayerArray_count;
            for (int a = 0; a < count; a++)
            {
                PlayerObj player = Net.pm.activePlayerArray[a];
                CDGRect playerBounds = player.currentPlayerClass.AbsBounds;
                if (playerBounds.Intersects(signAbsBounds))
                {
                    m_signSprite.Opacity = m_signOpacityOnBlock;
                    m_textObj.Opacity = m_signOpacityOnBlock;
                    return;
                }
            }

            //Enemies
            if (Net.sm.CurrentScreen != null && Net.sm.CurrentScreen is ArenaScreen)
            {
                ArenaScreen screen = Net.sm.CurrentScreen as ArenaScreen;
                int eCount = screen.currentAndGlobalEnemyArray_count;
                for (int b = 0; b < eCount; b++)
                {
                    EnemyObj enemy = screen.currentAndGlobalEnemyArray[b];
                    // The post skips itself.
                    if (enemy != this)
                    {
                        if (enemy.AbsBounds.Intersects(signAbsBounds))
                        {
                            m_signSprite.Opacity = m_signOpacityOnBlock;
                            m_textObj.Opacity = m_signOpacityOnBlock;
                            return;
                        }
                    }
                }
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Recomputed on every draw so zoom changes apply at once.
            m_signSprite.Scale = m_storedSignScale * 1.0f / camera.Zoom;
            base.Draw(camera, elapsedSeconds);
        }

        public override void Dispose()
        {
            // Clears the references only once; repeated Dispose calls do nothing.
            if (!IsDisposed)
            {
                m_textObj = null;
                m_signSprite = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Smaller variant with a narrow shadow and collision ellipse that starts fully transparent.
    /// </summary>
    public class Enemy_Signpost_Tiny : Enemy_Signpost_Basic
    {
        public Enemy_Signpost_Tiny(GameController game)
            : base(game)
        {
            Name = "Signpost_Tiny";
            m_objType = (int)EnemyType.Enemy_Signpost_Tiny;
            killCountable = false;
            isNotEnemy = true;
            spawnLimitCountable = false;
            // The empty loop forces the enumerator to run, so the basic signpost sheet is loaded
            // before ChangeSprite uses it.
            foreach (object obj in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Enemy_Signpost_Basic))
            {
            }
            ChangeSprite("Sign_Character");
        }
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 10;
            collisionEllipseWidth = 10;
            shadowYOffset = 5;

            // Zero opacity makes the post itself invisible.
            Opacity = 0;
        }

        /// <summary>
        /// The empty override skips the inherited logic setup.
        /// </summary>
        protected override void InitializeLogic()
        {
        }
    }
}
