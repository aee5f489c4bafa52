/*
 * Adds gameplay behaviour to the engine sprite: following a target object, an optional ground
 * shadow, a simple bounce physics step, and running a named function once a played frame range
 * ends. Draw is the per-frame hub. It advances bounce physics before the base draw, then checks
 * whether the animation has stopped on the ending frame and fires the pending callback once. The
 * shadow is created lazily the first time hasShadow is set, sized from shadowWidth, and
 * repositioned and shrunk by height each time DrawShadow runs. UpdateTargetPos is separate and
 * must be called by the owner to copy position, flip, layer and opacity from the target.
 */
using System;
using Microsoft.Xna.Framework;
using Tweener;
using Microsoft.Xna.Framework.Graphics;
using Steamworks;
using JalmeVik;
using Blit;

namespace Brawler2D
{
    public class BrawlerSpriteObj : SpriteObj, IBrawlerGameObj, IJumpOverObj, IPixelDisplayObj, IShadowObj
    {
        private bool m_jumpable = false; public bool jumpable { get { return m_jumpable; } set { m_jumpable = value; } }
        public bool applyTransparency { get; set; }
        public bool matchOpacity { get; set; }
        public bool applyBounce 
        { get { return m_applyBounce; } set { m_applyBounce = value; } }
        public bool disableParallaxReset
        { get { return m_disableParallaxReset; } set { m_disableParallaxReset = value; } }
        public bool forceAddToStage 
        { get { return m_forceAddToStage; } set { m_forceAddToStage = value; } }
        public float rotationSpeed 
        { get { return m_rotationSpeed; } set { m_rotationSpeed = value; } }
        public float bounciness
        { get { return m_bounciness; } set { m_bounciness = value; } }
        public float groundLevel 
        { get { return m_groundLevel; } set { m_groundLevel = value; } }
        public Vector2 jumpAnchorOffset
        { get { return m_jumpAnchorOffset; } set { m_jumpAnchorOffset = value; } }
        public float jumpAnchorOffsetX
        { get { return m_jumpAnchorOffset.X; } set { m_jumpAnchorOffset.X = value; } }
        public float jumpAnchorOffsetY
        { get { return m_jumpAnchorOffset.Y; } set { m_jumpAnchorOffset.Y = value; } }
        /// <summary>
        /// The getter adds jumpAnchorOffset while the setter stores the raw value, so reading
        /// Anchor right after setting it returns the value plus the offset. For example, setting
        /// (10,20) with an offset of (0,-5) reads back (10,15).
        /// </summary>
        public override Vector2 Anchor { get { return base.Anchor + jumpAnchorOffset; } set { base.Anchor = value; } }
        public bool addPhysics 
        { get { return m_addPhysics; } set { m_addPhysics = value; } }
        private Color m_colourOverlay = Color.White; public bool checkDisplacement;
        public bool applyColourOverlay { get { return m_applyColourOverlay; } }
        /// <summary>
        /// applyColourOverlay is recomputed on every set and is true exactly when the colour is not
        /// White, so setting White turns the overlay off.
        /// </summary>
        public Color colourOverlay { get { return m_colourOverlay; } set { m_colourOverlay = value; m_applyColourOverlay = false; if (m_colourOverlay != Color.White)  m_applyColourOverlay = true; } }
        
        public bool matchOffsetFlip 
        { get { return m_matchOffsetFlip; } set { m_matchOffsetFlip = value; } }
        /// <summary>
        /// Setting the width rebuilds the shadow scale only while hasShadow is true. A width set
        /// before enabling is kept and used when hasShadow later creates the shadow.
        /// </summary>
        public float shadowWidth { get { return m_shadowWidth; } set { m_shadowWidth = value; InitializeShadow(); } }
        /// <summary>
        /// Enabling creates and sizes the shadow only the first time. Turning it off keeps the
        /// sprite, and turning it back on does not resize it.
        /// </summary>
        public bool hasShadow { get { return m_hasShadow; } 
            set {
                m_hasShadow = value;
                if (value && m_shadowSprite == null)
                {
                    LoadShadowContent();
                    InitializeShadow();
                }
            } 
        }
        /// <summary>
        /// This hides the base property rather than overriding it, so the value is mirrored onto
        /// the shadow only here. A set through a SpriteObj reference bypasses this and leaves the
        /// shadow unchanged.
        /// </summary>
        public new bool forceDraw
        {
            get { return base.forceDraw; } set { base.forceDraw = value; 
            if (hasShadow) { m_shadowSprite.forceDraw = value; }
            }
        }
        public float shadowXOffset { get { return m_shadowOffset.X; } set { m_shadowOffset.X = value; } }
        public float shadowYOffset { get { return m_shadowOffset.Y; } set { m_shadowOffset.Y = value; } }
        public Vector2 shadowOffset { get { return m_shadowOffset; } set { m_shadowOffset = value; } }
        public SpriteObj shadowSprite { get { return m_shadowSprite; } }
       
        public bool disableAutoKill { get { return m_disableAutoKill; } set { m_disableAutoKill = value; } }

        public bool lockLayer { get { return m_lockLayer; } set { m_lockLayer = value; } }
        
        public bool matchTargetFlip { get { return m_matchTargetFlip; } set { m_matchTargetFlip = value; } }
        public Vector2 targetOffset { get { return m_targetOffset; } set { m_targetOffset = value; } }
        public float targetOffsetX { get { return m_targetOffset.X; } set { m_targetOffset.X = value; } }
        public float targetOffsetY { get { return m_targetOffset.Y; } set { m_targetOffset.Y = value; } }
       
        public bool isPixelSprite { get { return m_isPixelSprite; } set { m_isPixelSprite = value; } }
        public bool isResourcePooled { get { return m_isResourcePooled; } set { m_isResourcePooled = value; } }
        
        public IBrawlerGameObj target { get { return m_target; } set { m_target = value; } }

        private bool m_isResourcePooled;
        private bool m_isPixelSprite;

        private IBrawlerGameObj m_target;
        private Vector2 m_targetOffset; 
        private bool m_matchTargetFlip;
        private bool m_lockLayer;

        private bool m_disableAutoKill;

        private SpriteObj m_shadowSprite;
        private Vector2 m_storedShadowScale;
        private Vector2 m_shadowOffset;
        private bool m_hasShadow;
        private float m_shadowWidth;
        private bool m_matchOffsetFlip;
        private bool m_applyColourOverlay;
        private bool m_addPhysics;

        private Vector2 m_jumpAnchorOffset; 
        private bool m_applyBounce; 
        private float m_bounciness;
        private float m_groundLevel;
        private float m_rotationSpeed;

        private bool m_forceAddToStage;

        private object m_methodObj;
        private string m_funcName;
        private bool m_runEndHandler;
        private object[] m_args;

        public BrawlerSpriteObj(string spriteName) : base(spriteName) { }
        public BrawlerSpriteObj(int spriteIndex) : base(spriteIndex) { }
        /// <summary>
        /// Changing sprite clears any pending end-of-animation call, so it cannot fire on the new
        /// sprite's frames.
        /// </summary>
        public override void ChangeSprite(string spriteName)
        {
            m_runEndHandler = false;
            base.ChangeSprite(spriteName);
        }
        private void LoadShadowContent()
        {
            if (m_shadowSprite == null)
            {
                // The shadow is a translucent black circle at a very low layer; InitializeShadow
                // then flattens it.
                m_shadowSprite = new BrawlerSpriteObj("Circle_Sprite");
                m_shadowSprite.Opacity = 0.4f;
                m_shadowSprite.Layer = 0.001f;
                m_shadowSprite.TextureColor = Color.Black;
            }
        }
        private void InitializeShadow()
        {
            if (hasShadow)
            {
                // Scale is reset to one before sizing. ScaleX becomes shadowWidth over the sprite
                // width and ScaleY becomes shadowWidth/2.65 over its height; width 100 on a 50x50
                // sprite gives ScaleX 2 and ScaleY about 0.755. The result is stored as the
                // full-size scale that UpdateShadow shrinks from.
                m_shadowSprite.Scale = Vector2.One;
                m_shadowSprite.ScaleX = shadowWidth / m_shadowSprite.SpriteBounds.Width;
                m_shadowSprite.ScaleY = shadowWidth / 2.65f / m_shadowSprite.SpriteBounds.Height;
                
                m_storedShadowScale = m_shadowSprite.Scale;
                m_shadowSprite.forceDraw = forceDraw;
            }
        }
        private void UpdateShadow(float elapsedSeconds)
        {
            // The horizontal offset mirrors with Flip: unflipped puts the shadow at X minus
            // shadowXOffset, flipped at X plus it.
            if (Flip == SpriteEffects.None)
            {
                m_shadowSprite.X = X - shadowXOffset;
            }
            else
            {
                m_shadowSprite.X = X + shadowXOffset;
            }
            // A bouncing sprite's shadow stays on groundLevel while the sprite rises; otherwise
            // the shadow follows the sprite's own Y.
            if (applyBounce)
            {
                m_shadowSprite.Y = groundLevel + shadowYOffset;
            }
            else
            {
                m_shadowSprite.Y = Y + shadowYOffset;
            }
            m_shadowSprite.Visible = this.Visible;

            //HEIGHT SCALE
            float heightDistance = CDGMath.DistanceBetweenPts(new Vector2(X, Y + AnchorY + shadowYOffset), m_shadowSprite.Position);
            // The shadow shrinks with the distance d between the sprite's anchor-adjusted point
            // and the shadow, by 1 - d/300, floored at 0.05. So d 150 gives half size, and any d
            // of 285 or more gives 0.05. Scaling from m_storedShadowScale rather than the current
            // scale keeps the shrink from compounding each frame.
            float heightScale = 1 - heightDistance / 300;
            if (heightScale < 0.05f) { heightScale = 0.05f; }

            m_shadowSprite.Scale = m_storedShadowScale * heightScale;
        }
        public virtual void UpdateTargetPos()
        {
            if (target != null )
            {
                // An inactive player-class target is swapped for its player's current class, so
                // following carries on across class changes. Other inactive targets are still
                // followed.
                if (target.Active == false)
                {
                    PlayerClassObj pcObj = target as PlayerClassObj;
                    if (pcObj != null)
                    {
                        target = pcObj.player.currentPlayerClass;
                    }
                }

                // With matchOffsetFlip, the X offset is subtracted when the target is flipped;
                // otherwise it is always added.
                if (matchOffsetFlip == true)
                {
                    if (target.Flip == SpriteEffects.None)
                    {
                        X = target.X + targetOffsetX;
                    }
                    else
                    {
                        X = target.X - targetOffsetX;
                    }
                }
                else
                {
                    X = target.X + targetOffsetX;
                }
                
                // Y is measured from the target's scaled anchor. Target Y 500, AnchorY 40, ScaleY
                // 2 and targetOffsetY -10 give 500 - 80 - 10 = 410.
                Y = target.Y - (target.AnchorY * target.ScaleY) + targetOffsetY;
                if (matchTargetFlip == true)
                {
                    Flip = (SpriteEffects)target.Flip;
                }
                if (lockLayer == false)
                {
                    // The sprite is kept 0.001 above the target's layer unless lockLayer is set.
                    Layer = target.Layer + 0.001f;
                }
                if (matchOpacity == true)
                {
                    Opacity = target.Opacity;
	            }
                if (checkDisplacement == true)
                {
                        EnemyObj baseEnemy = target as EnemyObj;
                        if (baseEnemy != null)
                        {
                            // This is applied after X and Y are set, so an enemy target's in-air
                            // offset adds on top of the follow position.
                            Position += baseEnemy.inAirOffset;
                        }
                }
            }
        }
        /// <summary>
        /// Requires hasShadow to have been enabled, since m_shadowSprite is otherwise null. It
        /// repositions and rescales the shadow before drawing it.
        /// </summary>
        public virtual void DrawShadow(Camera2D camera, float elapsedSeconds)
        {
            UpdateShadow(elapsedSeconds);
            m_shadowSprite.Draw(camera, elapsedSeconds);
        }
        /// <summary>
        /// Draws made through the interface route to the virtual Draw, so overrides still run.
        /// </summary>
        void IBrawlerGameObj.Draw(Camera2D camera, float elapsedSeconds)
        {
            Draw(camera, elapsedSeconds);
        }
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Bounce physics advances before drawing and freezes while the animation is paused.
            if (applyBounce == true && IsAnimationPaused == false)
            {
                ApplyBounce(elapsedSeconds);
            }
            base.Draw(camera, elapsedSeconds);
            // The callback fires once the animation has stopped on the ending frame. A Type target
            // calls a static method by name; anything else calls an instance method on
            // m_methodObj; both run with zero delay. Clearing the flag stops it firing again on
            // later frames.
            if (m_runEndHandler == true)
            {
                if (IsAnimating == false && CurrentFrame == endingIndex)
                {
                    //need to handle static methods
                    if (m_methodObj is Type)
                    {
                        Tween.RunFunction_Type(0, m_methodObj as Type, m_funcName, m_args);
                    }
                    else
                    {
                        Tween.RunFunction(0, m_methodObj, m_funcName, m_args);
                    }

                    m_runEndHandler = false;
                }
            }
        }
        private void ApplyBounce (float elapsedSeconds)
        {
            // Positive Y is downward here. Being at or past groundLevel with a positive
            // AccelerationY, used as vertical speed, counts as landing.
            if (Y >= groundLevel && AccelerationY > 0)
            {
                Y = groundLevel;
                // A landing speed times bounciness above 50 reverses and damps. For example, 400
                // with bounciness 0.5 leaves at -200, while 100 with 0.5 gives 50, which is not
                // above 50, so the sprite stops and its rotation resets.
                if (AccelerationY * bounciness > 50)
                {
                    //needed since landing on the ground the frame after
                    //bounce due errors in float values over time for acceleration. Fairly
                    //strange to see actually.
                    Y = Y - 1;
                    AccelerationY = -AccelerationY * bounciness;
                }
                else
                {
                    Acceleration = Vector2.Zero;
                    rotationSpeed = 0;
                    Rotation = 0;
                }
            }
            else
            {
                // In the air, gravity adds 1050 per second to vertical speed before both
                // coordinates are stepped by speed times elapsedSeconds.
                Rotation += rotationSpeed * elapsedSeconds;
                AccelerationY += 1050f * elapsedSeconds;
                X += AccelerationX * elapsedSeconds;
                Y += AccelerationY * elapsedSeconds;
            }
        }
        public void CancelPlayAnimationThenFunction()
        {
            m_runEndHandler = false;
        }
        /// <summary>
        /// A null methodObj throws at once. Otherwise the target, name and arguments are stored and
        /// startIndex to endIndex plays. The pending call is checked in Draw and is dropped by
        /// CancelPlayAnimationThenFunction or ChangeSprite.
        /// </summary>
        public virtual void PlayAnimationThenFunction(int startIndex, int endIndex, object methodObj, string funcName, params object[] args)
        {
            if (methodObj == null)
            {
                throw new Exception("methodObject cannot be null");
            }
            m_methodObj = methodObj;
            m_funcName = funcName;
            m_args = args;

            m_runEndHandler = true;
            PlayAnimation(startIndex, endIndex, false, false);
        }
        public virtual void PlayAnimationThenFunction(string startLabel, string endLabel, object methodObj, string funcName, params object[] args)
        {
            // Labels are resolved to frame numbers first, and an unknown label (-1) throws before
            // anything is stored or played.
            int startIndex = GetFrameFromLabel(startLabel);
            int endIndex = GetFrameFromLabel(endLabel);
            
            if (startIndex == -1)
            {
                throw new Exception ("Could not find label: " + startLabel);
            }
            if (endIndex == -1)
            {
                throw new Exception ("Could not find label: " + endLabel);
            }
            PlayAnimationThenFunction(startIndex, endIndex, methodObj, funcName, args);
        }
        public virtual void PlayAnimationThenFunction(object methodObj, string funcName, params object[] args)
        {
            // Plays the whole animation, frames 1 through TotalFrames.
            PlayAnimationThenFunction(1, TotalFrames, methodObj, funcName, args);
        }
        public override GameObj CreateClone()
        {
            BrawlerSpriteObj spriteObj = new BrawlerSpriteObj(spriteName);
            PopulateClone(spriteObj);

            return spriteObj;
        }
        /// <summary>
        /// CreateClone builds a fresh sprite from spriteName and fills it here; of this class's own
        /// settings, only lockLayer is copied.
        /// </summary>
        public override void PopulateClone(object obj)
        {
            base.PopulateClone(obj);
            BrawlerSpriteObj spriteObj = obj as BrawlerSpriteObj;
            spriteObj.lockLayer = lockLayer;
        }
        public override void Dispose()
        {
            // The guard makes a second Dispose do nothing. The shadow is disposed with its owner,
            // and the stored callback arguments are cleared and dropped.
            if (IsDisposed == false)
            {
                m_target = null;

                if (m_shadowSprite != null)
                {
                    m_shadowSprite.Dispose();
                }
                m_shadowSprite = null;
                
                m_methodObj = null;
                if (m_args != null)
                { 
                    Array.Clear(m_args, 0, m_args.Length); 
                }
                m_args = null;
                base.Dispose();
            }
        }
    }
}
