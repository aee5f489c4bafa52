/*
 * Wraps a named sprite so it can serve as a brawler game object that can be jumped over,
 * pixel-displayed, shadowed, given physics, disposed and used as a jump anchor. Most members only
 * keep a value in a private field for other code to read. The class adds its own behaviour in a
 * few places. The anchor getters add a separate jump anchor offset on top of the base anchor, the
 * colour overlay setter decides whether an overlay applies, and disposal drops the target
 * reference before the base class cleans up.
 */
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class BrawlerWrapSpriteObj : WrapSpriteObj, IBrawlerGameObj, IJumpOverObj, IPixelDisplayObj, IShadowObj, IPhysicsObj, IDisposableObj, IJumpAnchorObj
    {
        private bool m_jumpable;
        /// <summary>
        /// Only stored here, alongside targetOffset and matchTargetFlip, and released in Dispose so
        /// a disposed sprite keeps no reference to another object.
        /// </summary>
        private IBrawlerGameObj m_target;
        private bool m_isResourcePooled;
        private bool m_isPixelSprite;
        private Vector2 m_targetOffset;
        private bool m_matchTargetFlip;
        private bool m_lockLayer;
        private bool m_disableAutoKill;
        private Vector2 m_shadowOffset;
        private bool m_hasShadow = false;
        private float m_shadowWidth;
        private bool m_matchOffsetFlip;
        private bool m_applyColourOverlay;
        /// <summary>
        /// White is the value the colourOverlay setter treats as no tint, so this default agrees
        /// with m_applyColourOverlay starting false.
        /// </summary>
        private Color m_colourOverlay = Color.White;
        private bool m_addPhysics;
        /// <summary>
        /// Added to the base anchor whenever Anchor, AnchorX or AnchorY is read, but never written
        /// into the base anchor.
        /// </summary>
        private Vector2 m_jumpAnchorOffset;
        /// <summary>
        /// Only the sprite name goes to the base constructor; every flag here starts false and
        /// every offset starts at zero.
        /// </summary>
        public BrawlerWrapSpriteObj(string spriteName)
            : base(spriteName)
        {
        }
        public bool applyTransparency { get; set; }
        public bool disableParallaxReset
        {
            get { return m_disableParallaxReset; }
            set { m_disableParallaxReset = value; }
        }

        public Vector2 jumpAnchorOffset
        {
            get { return m_jumpAnchorOffset; }
            set { m_jumpAnchorOffset = value; }
        }
        public float jumpAnchorOffsetX
        {
            get { return m_jumpAnchorOffset.X; }
            set { m_jumpAnchorOffset.X = value; }
        }
        public float jumpAnchorOffsetY
        {
            get { return m_jumpAnchorOffset.Y; }
            set { m_jumpAnchorOffset.Y = value; }
        }
        /// <summary>
        /// Reading and writing are not symmetric. With a base anchor of (10,20) and a jump offset
        /// of (0,-5), Anchor reads (10,15). Assigning that (10,15) back stores it as the base
        /// anchor, so the next read gives (10,10).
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
        /// <summary>
        /// Same rule per axis: jumpAnchorOffsetX is added on read, and the setter writes the raw
        /// base value.
        /// </summary>
        public override float AnchorX
        {
            get
            {

                return base.AnchorX + jumpAnchorOffsetX;
            }
            set
            {
                base.AnchorX = value;
            }
        }
        /// <summary>
        /// Adds jumpAnchorOffsetY on read; the setter stores the value unchanged in the base.
        /// </summary>
        public override float AnchorY
        {
            get
            {

                return base.AnchorY + jumpAnchorOffsetY;
            }
            set
            {
                base.AnchorY = value;
            }
        }

        public bool addPhysics
        {
            get { return m_addPhysics; }
            set { m_addPhysics = value; }
        }

        /// <summary>
        /// Has no setter of its own; it changes only as a side effect of assigning colourOverlay.
        /// </summary>
        public bool applyColourOverlay
        {
            get
            {
                return m_applyColourOverlay;
            }
        }

        public Color colourOverlay
        {
            get { return m_colourOverlay; }

            set
            {
                // The flag is cleared and recomputed on every assignment. Setting Color.White
                // after a tint turns the overlay off again, while any other colour, such as a red
                // tint, turns it on.
                m_colourOverlay = value;
                m_applyColourOverlay = false;

                if (m_colourOverlay != Color.White)
                {
                    m_applyColourOverlay = true;
                }
            }
        }
        public bool matchOffsetFlip
        {
            get { return m_matchOffsetFlip; }
            set { m_matchOffsetFlip = value; }
        }

        public float shadowWidth
        {
            get
            {
                return m_shadowWidth;
            }
            set
            {
                m_shadowWidth = value;
            }
        }

        public bool hasShadow
        {
            get
            {
                return m_hasShadow;
            }
            set
            {
                m_hasShadow = value;
            }
        }


        /// <summary>
        /// Passes straight through to the base class field, so callers using this member and code
        /// in the base class read and write the same flag.
        /// </summary>
        public bool forceDraw
        {
            get { return base.forceDraw; }
            set { base.forceDraw = value; }
        }

        public void DrawShadow(Camera2D camera, float elapsedSeconds)
        {
        }

        public float shadowXOffset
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
        public float shadowYOffset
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
        public Vector2 shadowOffset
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
        public SpriteObj shadowSprite
        {
            get { return null; }
        }
        public bool isPixelSprite
        {
            get { return m_isPixelSprite; }
            set { m_isPixelSprite = value; }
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

        public bool disableAutoKill
        {
            get { return m_disableAutoKill; }
            set { m_disableAutoKill = value; }
        }

        public bool lockLayer
        {
            get { return m_lockLayer; }
            set { m_lockLayer = value; }
        }
        public bool matchTargetFlip
        {
            get { return m_matchTargetFlip; }
            set { m_matchTargetFlip = value; }
        }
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

        public IBrawlerGameObj target
        {
            get
            {
                return m_target;
            }
            set
            {
                m_target = value;
            }
        }

        /// <summary>
        /// The IsDisposed guard makes repeated calls harmless: the target is cleared and
        /// base.Dispose runs only on the first call.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_target = null;
                base.Dispose();
            }
        }

        /// <summary>
        /// Routes the interface's Draw to the class's public Draw with the same arguments. An
        /// explicit implementation cannot be reached by its simple name inside the class, so this
        /// call does not recurse.
        /// </summary>
        void IBrawlerGameObj.Draw(Camera2D camera, float elapsedSeconds)
        {
            Draw(camera, elapsedSeconds);
        }

        public bool jumpable
        {
            get { return m_jumpable; }
            set { m_jumpable = value; }
        }
        public bool forceAddToStage { get; set; }
    }
}
