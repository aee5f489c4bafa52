/*
 * Wraps a container sprite with the extra state the brawler scene needs: an optional drop shadow,
 * a follow-a-target mode, an animation end callback, a jump anchor offset, a colour overlay and
 * several flags. The shadow is created lazily by hasShadow and sized by InitializeShadow from
 * shadowWidth. It is then repositioned and shrunk each time DrawShadow runs. UpdateTargetPos, when
 * called, snaps position, flip, layer and opacity to target. PlayAnimationThenFunction arms a
 * callback that Draw fires once the animation stops on its end frame; ChangeSprite and
 * CancelPlayAnimationThenFunction disarm it, and Dispose releases the shadow, target and callback
 * data.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using cs;
using JalmeVik;
 
namespace Brawler2D
{
    public class BrawlerContainerObj : ContainerObj, IBrawlerGameObj, IJumpOverObj, IPixelDisplayObj, IShadowObj, IPhysicsObj, IDisposableObj, IJumpAnchorObj
    {

        #region Constructors

        public BrawlerContainerObj(string containerName)
            : base(containerName)
        {

        }
        public BrawlerContainerObj(int containerIndex)
             : base(containerIndex)
        {
        }

        #endregion

        #region Method Overrides
        /// <summary>
        /// Disarms any pending end callback before switching sprites, so a handler armed for the
        /// old animation cannot fire when the new sprite stops on the same frame index.
        /// </summary>
        public override void ChangeSprite(string spriteName)
        {
            m_runEndHandler = false;
            base.ChangeSprite(spriteName);
        }
        #endregion
        #region Drawing Methods
        /// <summary>
        /// Builds the shadow from Circle_Sprite as a black sprite at 40% opacity; its size is set
        /// separately by InitializeShadow.
        /// </summary>
        void LoadShadowContent()
        {
            m_shadowSprite = new BrawlerSpriteObj("Circle_Sprite");
            m_shadowSprite.Opacity = .4f;
            m_shadowSprite.TextureColor = Color.Black;
        }
        /// <summary>
        /// Does nothing unless hasShadow is set; hasShadow loads the sprite first, so
        /// m_shadowSprite exists here whenever the flag is true.
        /// </summary>
        void InitializeShadow()
        {
            if (hasShadow)
            {
                //Initialize the scale using our shadow width parameter
                // X and Y scale are controlled separately to compensate for the sprite
                m_shadowSprite.Scale = Vector2.One;
                // Example: shadowWidth 80 on a 40 by 20 circle gives ScaleX 80 / 40 = 2 and ScaleY
                // 80 / 2.65 / 20 ≈ 1.51, so the shadow is flattened relative to its width.
                m_shadowSprite.ScaleX = shadowWidth / m_shadowSprite.SpriteBounds.Width;
                m_shadowSprite.ScaleY = shadowWidth / 2.65f / m_shadowSprite.SpriteBounds.Height;
                // Kept as the baseline that UpdateShadow multiplies each frame; scaling from this
                // stored copy instead of the current Scale keeps the shrink from compounding frame
                // after frame.
                m_storedShadowScale = m_shadowSprite.Scale;
                m_shadowSprite.forceDraw = forceDraw;
            }
        }
        /// <summary>
        /// Places the shadow at the object's position plus the shadow offsets and shrinks it by its
        /// distance from the object's anchor point; DrawShadow calls this just before drawing.
        /// </summary>
        protected void UpdateShadow(float elapsedSeconds)
        {
            //Update the position
            if (Flip == SpriteEffects.None)
            {
                m_shadowSprite.X = X + shadowXOffset;
            }
            else //We need to flip the meaning of the x axis for shadow x offset!
            {
                m_shadowSprite.X = X - shadowXOffset;
            }
            // The shadow's visibility follows the object's own Visible flag each frame.
            m_shadowSprite.Y = Y + shadowYOffset;
            m_shadowSprite.Visible = Visible;

            //Now change the scale a bit depending on elevation

            //Calculate the visual percent distance based on total distance
            float percentDistance = 1 - CDGMath.DistanceBetweenPts(
                new Vector2(X, Y + AnchorY + shadowYOffset),
                m_shadowSprite.Position) / 300;
            // percentDistance is 1 minus the distance over 300, clamped below at 0.05 so it never
            // reaches zero or goes negative; since the shadow sits at the offsets, the distance
            // comes from shadowXOffset and AnchorY. Example: a distance of 150 gives 0.5 and half
            // the stored scale, while 290 gives 0.033, raised to 0.05.
            if (percentDistance < 0.05f)
            {
                percentDistance = 0.05f;
            }
            m_shadowSprite.Scale = m_storedShadowScale * percentDistance;
        }
        /// <summary>
        /// Copies placement from target on each call and does nothing while target is null. An
        /// inactive PlayerClassObj target is swapped for its player's current class before it is
        /// read, and the swap is kept in target.
        /// </summary>
        public virtual void UpdateTargetPos()
        {
            if (target != null )
            {
                if (target.Active == false)
                {
                    PlayerClassObj pcObj = target as PlayerClassObj;
                    if (pcObj != null)
                    {
                        target = pcObj.player.currentPlayerClass;
                    }
                }

                // With matchOffsetFlip the X offset is mirrored when the target is flipped, e.g.
                // offset 30 puts this at target.X + 30 when unflipped and target.X - 30 when
                // flipped.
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
                
                // Y is measured from the target's scaled anchor, e.g. target Y 500, AnchorY 100,
                // ScaleY 2 and offset -10 give 500 - 200 - 10 = 290.
                Y = target.Y - (target.AnchorY * target.ScaleY) + targetOffsetY;
                if (matchTargetFlip == true)
                {
                    Flip = (SpriteEffects)target.Flip;
                }
                // Unless lockLayer is set, the layer sits 0.001 above the target's, so this object
                // is placed just over it.
                if (lockLayer == false)
                {
                    Layer = target.Layer + 0.001f;
                }
                if (matchOpacity == true)
                {
                    Opacity = target.Opacity;
                }
                // Applied after the offset placement, so an EnemyObj target's inAirOffset is added
                // on top and the object follows the enemy's airborne displacement.
                if (checkDisplacement == true)
                {
                        EnemyObj baseEnemy = target as EnemyObj;
                        if (baseEnemy != null)
                        {
                            Position += baseEnemy.inAirOffset;
                        }
                }
            }
        }

        /// <summary>
        /// Repositions and rescales the shadow before drawing it; requires hasShadow to have
        /// created m_shadowSprite.
        /// </summary>
        public virtual void DrawShadow(Camera2D camera, float elapsedSeconds)
        {
            UpdateShadow(elapsedSeconds);
            m_shadowSprite.Draw(camera, elapsedSeconds);
        }
        /// <summary>
        /// Explicit interface implementation that forwards to the public Draw, so calls through
        /// IBrawlerGameObj also run the end-callback check.
        /// </summary>
        void IBrawlerGameObj.Draw(Camera2D camera, float elapsedSeconds)
        {
            this.Draw(camera, elapsedSeconds);
        }
        /// <summary>
        /// Draws first, then checks the armed callback: it fires only after the animation has
        /// stopped on endingIndex, and the flag is cleared so it runs once.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            //Check the end handlers
            if (m_runEndHandler && !IsAnimating && CurrentFrame == endingIndex)
            {
                // A Type goes through RunFunction_Type and any other object through RunFunction,
                // both with a delay of 0.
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
                
        #endregion
        
        #region Other Methods
        /// <summary>
        /// Disarms the pending end callback without stopping the animation.
        /// </summary>
        public void CancelPlayAnimationThenFunction()
        {
            m_runEndHandler = false;
        }

        /// <summary>
        /// Arms an end callback and plays frames startIndex to endIndex; the callback is checked in
        /// Draw, so it fires only while the object is being drawn. A null methodObj throws before
        /// any state changes, while funcName and args are stored as given.
        /// </summary>
        public virtual void PlayAnimationThenFunction(int startIndex, int endIndex, object methodObj, String funcName, params object[] args)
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
        /// <summary>
        /// Resolves both labels to frames, throwing if GetFrameFromLabel returns -1 for either,
        /// then defers to the index overload.
        /// </summary>
        public virtual void PlayAnimationThenFunction(String startLabel, String endLabel, object methodObj, String funcName, params object[] args)
        {
            int startFrame = GetFrameFromLabel(startLabel);
            int endFrame = GetFrameFromLabel(endLabel);

            if (startFrame == -1)
            {
                throw new Exception("Could not find label: " + startLabel);
            }
            if (endFrame == -1)
            {
                throw new Exception("Could not find label: " + endLabel);
            }

            PlayAnimationThenFunction(startFrame, endFrame, methodObj, funcName, args);

        }
        /// <summary>
        /// Plays the whole animation, frames 1 to TotalFrames, before calling the function.
        /// </summary>
        public virtual void PlayAnimationThenFunction(object methodObj, String funcName, params object[] args)
        {

            PlayAnimationThenFunction(1, TotalFrames, methodObj, funcName, args);

        }
        /// <summary>
        /// Clones by creating a new container from spriteName and copying state through
        /// PopulateClone.
        /// </summary>
        public override GameObj CreateClone()
        {
            BrawlerContainerObj clonedSprite = new BrawlerContainerObj(this.spriteName);
            PopulateClone(clonedSprite);
            return clonedSprite;
        }
        /// <summary>
        /// On top of the base copy, this override carries over only lockLayer.
        /// </summary>
        public override void PopulateClone(object obj)
        {
 	        base.PopulateClone(obj);

            //Now set the unique vars
            BrawlerContainerObj newBrawlerSprite = obj as BrawlerContainerObj;

            newBrawlerSprite.lockLayer = lockLayer;
        }
        /// <summary>
        /// The IsDisposed check makes this run once; it drops the target, disposes the shadow and
        /// clears the callback data before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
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
                    // Clears the array's slots as well as the field, so the passed objects are no
                    // longer held through that array.
                    Array.Clear(m_args, 0, m_args.Length);
                }
                m_args = null;
                base.Dispose();
            }
        }
        #endregion
        #region Variables
       
        #region Jump Object Additions

        bool m_forceAddToStage;

        Vector2 m_jumpAnchorOffset;
        bool m_jumpable;
        IBrawlerGameObj m_target;

        #endregion
        #region Pixel Display Object Additions
        bool m_isResourcePooled;
        bool m_isPixelSprite;
        #endregion

        #region ShadowObj Additions
        /// <summary>
        /// Created the first time hasShadow is set true and drawn by DrawShadow; null before that
        /// and after Dispose.
        /// </summary>
        protected SpriteObj m_shadowSprite;
        /// <summary>
        /// Shadow scale from InitializeShadow, before the per-frame distance shrink.
        /// </summary>
        protected Vector2 m_storedShadowScale;
        Vector2 m_shadowOffset;
        bool m_hasShadow;
        float m_shadowWidth;

        #endregion

        #region ColourSwap Objects
        bool m_applyColourOverlay;
#endregion 

        #region PhysicsObj Additions
        
        bool m_addPhysics;
        #endregion

        #region BrawlerGameObject Additions

        Vector2 m_targetOffset;
        
        bool m_matchTargetFlip;
        bool m_lockLayer;
        bool m_disableAutoKill;
        bool m_matchOffsetFlip;

        /// <summary>
        /// Callback target, either a Type or an object instance, used with m_funcName and m_args
        /// while m_runEndHandler is true.
        /// </summary>
        object m_methodObj;
        string m_funcName;
        bool m_runEndHandler;
        object[] m_args;

        /// <summary>
        /// When set, UpdateTargetPos adds an EnemyObj target's inAirOffset to the position.
        /// </summary>
        public bool checkDisplacement;
        public bool applyTransparency { get; set; }
        Color m_colourOverlay = Color.White;

        

        #endregion
        #endregion

        #region Properties
        public bool disableParallaxReset { get; set; }

        public bool forceAddToStage
        {
            get
            {
                return m_forceAddToStage;
            }
            set
            {
                m_forceAddToStage = value;
            }
        }
        #region Jump Object Properties

        public Vector2 jumpAnchorOffset
        {
            set
            {
                m_jumpAnchorOffset = value;
            }
            get
            {
                return m_jumpAnchorOffset;
            }
        }
        public float jumpAnchorOffsetX
        {
            set
            {
                m_jumpAnchorOffset.X = value;
            }
            get
            {
                return m_jumpAnchorOffset.X;
            }
        }
        public float jumpAnchorOffsetY
        {
            set
            {
                m_jumpAnchorOffset.Y = value;
            }
            get
            {
                return m_jumpAnchorOffset.Y;
            }
        }
        /// <summary>
        /// Reads add jumpAnchorOffset on top of the base anchor, while writes store the value in
        /// the base anchor without removing that offset.
        /// </summary>
        public override Vector2 Anchor
        {
            get
            {
                return base.Anchor + jumpAnchorOffset;
            }
            set
            {
                base.Anchor = value;
            }
        }
        #endregion



        #region PhysicsObj Properties
        /// <summary>
        /// Determines whether or not to add phsyics body
        /// </summary>
        public bool addPhysics
        {
            get
            {
                return m_addPhysics; 
            }
            set
            {
                m_addPhysics = value;
            }
        }

        #endregion

        #region Shadow Properties
        /// <summary>
        /// Flag to determine whether or not colour overlay is required
        /// After value has already been set!
        /// </summary>
        public bool applyColourOverlay
        {
            get
            {
                return m_applyColourOverlay;
            }
        }
        //Colour Overlay for colour swap
        public Color colourOverlay
        {
            // Storing any colour other than White sets applyColourOverlay and White clears it, so
            // White means no overlay.
            set
            {
                m_colourOverlay = value;

                //Set the flag depending on whether or not colour overlay
                //Needs to be applied or not
                m_applyColourOverlay = false;
                if (m_colourOverlay != Color.White)
                {
                    m_applyColourOverlay = true;
                }
            }
            get
            {
                return m_colourOverlay;
            }
        }
        //Obtain the Shadow width
        public virtual float shadowWidth
        {
            get
            {
                return m_shadowWidth;
            }
            // Each set rebuilds the shadow scale through InitializeShadow, which ignores it while
            // hasShadow is false; the width is kept and used once hasShadow turns on.
            set
            {
                m_shadowWidth = value;
                //Initialize it agin
                InitializeShadow();
            }
        }
        public bool hasShadow
        {
            get
            {
                return m_hasShadow;
            }
            // Turning the shadow on loads and sizes it only the first time; later toggles reuse
            // the existing sprite and its scale, and turning it off leaves the sprite allocated.
            set
            {
                m_hasShadow = value;
                //First make sure that the shadow sprite already 
                //has been initialized
                if (value && m_shadowSprite == null)
                {
                    LoadShadowContent();
                    //Initialize it agin
                    InitializeShadow();
                }
            }
        }
        /// <summary>
        /// Override to set forcedraw of shadow as well
        /// </summary>
        public new bool forceDraw
        {
            get
            {
                return base.forceDraw;
            }
            // Declared with new, so only calls made through this class's type reach this setter
            // and update the shadow; calls through a base reference set only base.forceDraw.
            set 
            {
                base.forceDraw = value;
                if (hasShadow)
                {
                    m_shadowSprite.forceDraw = value;
                }
            }
        }
        public virtual float shadowXOffset
        {
            get
            {
                return m_shadowOffset.X;
            }
            set
            {
                m_shadowOffset.X = value;
            }
        }               
        public virtual float shadowYOffset
        {
            get
            {
                return m_shadowOffset.Y;
            }
            set
            {
                m_shadowOffset.Y = value;
            }
        }
        public virtual Vector2 shadowOffset
        {
            get
            {
                return m_shadowOffset;
            }
            set
            {
                m_shadowOffset = value;
            }
        }
        /// <summary>
        /// Null until hasShadow is first set true.
        /// </summary>
        public SpriteObj shadowSprite
        {
            get { return m_shadowSprite; }
        }

        #endregion

        #region BrawlerGameObj Properties
        public bool disableAutoKill
        {
            get
            {
                return m_disableAutoKill;
            }
            set
            {
                m_disableAutoKill = value;
            }
        }
        public bool lockLayer
        {
            get
            {
                return m_lockLayer;
            }
            set
            {
                m_lockLayer = value;
            }
        }
          
        /// <summary>
        /// Flips the given offset sprite
        /// </summary>
        public bool matchOffsetFlip
        {
            get
            {
                return m_matchOffsetFlip;
            }
            set
            {
                m_matchOffsetFlip = value;
            }
        }                
        /// <summary>
        /// Flips this sprite to match the player's orientation
        /// </summary>
        public bool matchTargetFlip
        {
            get
            {
                return m_matchTargetFlip;
            }
            set
            {
                m_matchTargetFlip = value;
            }
        }
        /// <summary>
        /// An offset value that sets the item to a designed location
        /// in relation to the target player
        /// </summary>
        public Vector2 targetOffset
        {
            get
            {
                return m_targetOffset;
            }
            set
            {
                m_targetOffset = value;
            }
        }
        public float targetOffsetX
        {
            get
            {
                return m_targetOffset.X;
            }
            set
            {
                m_targetOffset.X = value;
            }
        }
        public float targetOffsetY
        {
            get
            {
                return m_targetOffset.Y;
            }
            set
            {
                m_targetOffset.Y = value;
            }
        }

        #endregion

        #region PixelDisplayObj Properites
        public bool isPixelSprite
        {
            get
            {
                return m_isPixelSprite;
            }
            set
            {
                m_isPixelSprite = value;
            }
        }
        public bool isResourcePooled
        {
            get
            {
                return m_isResourcePooled;
            }
            set
            {
                m_isResourcePooled = value;
            }
        }

        #endregion
        #region Jump Object Properities

        /// <summary>
        /// Read by UpdateTargetPos, which may replace it when a followed PlayerClassObj is
        /// inactive.
        /// </summary>
        public IBrawlerGameObj target
        {
            get { return m_target; }
            set
            {
                m_target = value;
            }
        }
        public bool jumpable
        {
            get { return m_jumpable; }
            set { m_jumpable = value; }
        }

        /// <summary>
        /// When true, UpdateTargetPos copies the target's Opacity on each call.
        /// </summary>
        public bool matchOpacity
        {
            get;
            set;
        }
        #endregion


        #endregion
    }
}
