/*
 * Represents one animated sprite drawn from a spritesheet, and works out its bounds and absolute
 * hitboxes from the current frame. ChangeSprite loads the per-frame data, texture and tween
 * keyframes for a named sprite and resets the object to frame 1. PlayAnimation sets a 1-based
 * frame range, AdvanceFrames (called from Draw) steps through it by elapsed time, and GoToFrame
 * copies the chosen frame's source rectangle, anchor and size into fields. Transform setters and
 * frame changes clear the cache flags so that SpriteBounds, Bounds and their absolute versions are
 * rebuilt lazily on the next read. UpdateHitboxes rebuilds the absolute hitbox list from the
 * current frame plus any static hitboxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpriteSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Blit;
using Tweener;
using CDGCore;

namespace JalmeVik
{
    public class SpriteObj : DisplayObj
    {
        #region Private/Protected Attributes

        /// <summary>
        /// Anchor of the current frame in unscaled spritesheet pixels; read it through SSAnchor,
        /// which mirrors it when the sprite is flipped horizontally.
        /// </summary>
        protected Vector2 m_ssAnchor;
        private bool m_isReverseLooped;
        private bool m_isAnimationPaused;
        private bool m_isTweenPaused;
        private bool m_isAnimating;
        private bool m_isLooping;
        /// <summary>
        /// 1-based index into m_spriteDataArray; 0 until the first GoToFrame, so any frame change
        /// from there counts as a change.
        /// </summary>
        private int m_currentFrame;
        private int m_totalFrames;
        private string m_currentLabel;
        /// <summary>
        /// Set by GoToFrame when the frame's label is "BLANK"; Draw skips such frames entirely.
        /// </summary>
        private bool m_isBlank;

        private int m_currentTweenFrame;
        private int m_totalTweenFrames;
        /// <summary>
        /// Set only by PlayTween; while set, and not paused, AdvanceTweenFrames steps one
        /// keyframe-interpolated tween frame per call.
        /// </summary>
        private bool m_isTweening;

        private Texture2D m_sprite;
        private CDGRect m_spritesheetRect;

        // This is only stored to create clones
        private string m_spritesheetPath;

        protected SpriteData[] m_spriteDataArray;
        protected TweenData[] m_tweenDataArray;
        /// <summary>
        /// Absolute hitboxes rebuilt by UpdateHitboxes; only the first m_hitboxArray_count entries
        /// are valid, and older entries past that count are left in place.
        /// </summary>
        protected LazyArray<Hitbox> m_hitboxArray;
        /// <summary>
        /// Hitboxes added by AddStaticHitbox in object-relative coordinates; they are converted to
        /// absolute coordinates with the animation hitboxes on every UpdateHitboxes.
        /// </summary>
        protected LazyArray<Hitbox> m_staticHitboxArray;
        protected int m_hitboxArray_count;
        protected int m_staticHitboxArray_count;

        /// <summary>
        /// Cache pair for SpriteBounds: the flag is cleared by transform and frame changes, and the
        /// rects hold the last relative and absolute results.
        /// </summary>
        private bool m_useCachedSpriteBounds;
        private CDGRect m_cachedSpriteBounds;
        private CDGRect m_cachedAbsSpriteBounds;

        /// <summary>
        /// Cache pair for Bounds, which uses the frame's bounding box rather than the full
        /// spritesheet rectangle.
        /// </summary>
        private bool m_useCachedBounds;
        private CDGRect m_cachedBounds;
        private CDGRect m_cachedAbsBounds;
        /// <summary>
        /// Seconds accumulated toward the next animation frame; AdvanceFrames subtracts
        /// AnimationSpeed each time it steps, so leftover time carries into the next call.
        /// </summary>
        private float m_elapsedFrameTime;
        /// <summary>
        /// Elapsed value from the previous AdvanceFrames call; a call with the same value does not
        /// advance the animation.
        /// </summary>
        private float m_storedElapsedTime;

        /// <summary>
        /// Set by ChangeSprite so the next Bounds or SpriteBounds read recalculates even when the
        /// normal cache flags still say the cached value is good.
        /// </summary>
        private bool m_forceBoundsUpdate = false;
        private bool m_forceSpriteBoundsUpdate = false;
        /// <summary>
        /// Frame bounding box copied from the current SpriteData, with X mirrored when flipped; it
        /// keeps its previous value when no sprite data is loaded.
        /// </summary>
        private Hitbox m_calculatedBoundingBox;

        // Forces GoToFrame to refresh the frame data
        // even if the frame index has not changed.
        private bool m_spriteJustChanged = false;

        // These are both used as helpers in "ConvertToAbsHitboxes"
        protected Hitbox m_hitboxHelper;
        protected Vector2 m_hitboxVectorHelper;

        /// <summary>
        /// Static, so one setting turns the offset outline draws in Draw on or off for every
        /// SpriteObj at once.
        /// </summary>
        public static bool drawShadow;

        #endregion Private/Protected Attributes

        #region Public Properties

        public bool isTweening { get { return m_isTweening; } }
        public int totalTweenFrames { get { return m_totalTweenFrames; } }
        public int currentTweenFrame { get { return m_currentTweenFrame; } }
        /// <summary>
        /// Reads m_tweenDataArray directly, so it needs sprite data to have been loaded by
        /// ChangeSprite.
        /// </summary>
        public bool hasTween { get { return m_tweenDataArray.Length > 0; } } 

        public override bool IsReverseLooped
        {
            get { return m_isReverseLooped; }
        }

        public override bool IsAnimationPaused
        {
            get { return m_isAnimationPaused; }
        }

        public override bool IsTweenPaused
        {
            get { return m_isTweenPaused; }
        }

        public override bool IsAnimating
        {
            get { return m_isAnimating; }
        }

        public override int CurrentFrame
        {
            get { return m_currentFrame; }
        }

        public override bool IsLooping
        {
            get { return m_isLooping; }
        }

        public override int TotalFrames
        {
            get { return m_totalFrames; }
        }

        public Texture2D Sprite
        {
            get { return m_sprite; }
        }

        public CDGRect SpritesheetRect
        {
            get { return m_spritesheetRect; }
        }

        public string SpritesheetPath
        {
            get { return m_spritesheetPath; }
        }

        public string CurrentLabel
        {
            get { return m_currentLabel; }
        }

        /// <summary>
        /// Relative rectangle around the whole spritesheet frame, with the anchor scaled by the
        /// absolute scale; with rotation it is the axis-aligned box around the four rotated
        /// corners.
        /// </summary>
        public override CDGRect SpriteBounds
        {
            get
            {
                // Recalculates when the cache was cleared, when a sprite change forced it, or when
                // the parent's bounds ID no longer matches the one copied here last time.
                if (!m_useCachedSpriteBounds || m_forceSpriteBoundsUpdate || (Parent != null && Parent.cachedSpriteBoundsID != cachedSpriteBoundsID))
                {
                    m_useCachedSpriteBounds = true;
                    m_useCachedAbsSpriteBounds = false; // just for safety

                    // Reset the flag after doing it, so the bounds get calculated
                    // at least once (in case the sprite is changed and the bounds
                    // are asked twice, without updating in between)
                    m_forceSpriteBoundsUpdate = false;

                    // Get the Parent's ID (if we can)
                    // so that permanent objects can notify all the
                    // layers to update their bounds.
                    if (Parent != null) { cachedSpriteBoundsID = Parent.cachedSpriteBoundsID; }
                    // Do the calculations...
                    float theRotation = AbsRotation;
                    // since AbsRotation * AbsScale is equal to 0
                    // in the Parent object. Also, absolute scales
                    // already takem into account the parents, so
                    // we can just ignore them here.
                    Vector2 parentPosition = Vector2.Zero;

                    // Without rotation the box starts at the negated scaled anchor, so with anchor
                    // (16, 32) and scale 2 it starts at (-32, -64).
                    if (theRotation == 0f)
                    {
                        m_cachedSpriteBounds = new CDGRect(-(SSAnchor.X * AbsScaleX), -(SSAnchor.Y * AbsScaleY),
                                              SSWidth, SSHeight);
                    }
                    else
                    {
                        // Bounding box of the unrotated sprite
                        CDGRect boundUnrotated = new CDGRect(-(SSAnchor.X * AbsScaleX),
                            -(SSAnchor.Y * AbsScaleY),
                                                  SSWidth,
                                                  SSHeight);

                        // Update the Point of the upper left corner of the bounding box
                        // That means, rotating it around the origin of the object
                        Vector2 newPoint = CDGMath.RotatedPoint(new Vector2(boundUnrotated.X, boundUnrotated.Y), AbsRotation);
                        boundUnrotated.X = newPoint.X;
                        boundUnrotated.Y = newPoint.Y;

                        // Calculate the new bounding box, considering the sprite's rotation
                        // Get the rotated corners of the bounding box
                        Vector2 pul = CDGMath.UpperLeftCorner(boundUnrotated, theRotation, parentPosition);
                        Vector2 pur = CDGMath.UpperRightCorner(boundUnrotated, theRotation, parentPosition);
                        Vector2 pll = CDGMath.LowerLeftCorner(boundUnrotated, theRotation, parentPosition);
                        Vector2 plr = CDGMath.LowerRightCorner(boundUnrotated, theRotation, parentPosition);
                        float minX = CDGMath.GetSmallestFloat(new float[] { pul.X, pur.X, plr.X, pll.X });
                        float maxX = CDGMath.GetLargestFloat(new float[] { pul.X, pur.X, plr.X, pll.X });
                        float minY = CDGMath.GetSmallestFloat(new float[] { pul.Y, pur.Y, plr.Y, pll.Y });
                        float maxY = CDGMath.GetLargestFloat(new float[] { pul.Y, pur.Y, plr.Y, pll.Y });
                        // The four rotated corners usually span a larger area than the unrotated
                        // frame, so width and height grow; for example, a 10 by 10 box rotated 45
                        // degrees spans about 14.1 in each direction.
                        m_cachedSpriteBounds = new CDGRect(minX, minY, maxX - minX, maxY - minY);
                    }

                    // prevent NaNs from breaking the game
                    if (float.IsNaN(m_cachedSpriteBounds.X)) { m_cachedSpriteBounds.X = 0; }
                    if (float.IsNaN(m_cachedSpriteBounds.Y)) { m_cachedSpriteBounds.Y = 0; }
                    if (float.IsNaN(m_cachedSpriteBounds.Width)) { m_cachedSpriteBounds.Width = 0; }
                    if (float.IsNaN(m_cachedSpriteBounds.Height)) { m_cachedSpriteBounds.Height = 0; }
                }
                return m_cachedSpriteBounds;
            }
        }

        /// <summary>
        /// Offsets the relative SpriteBounds by AbsX and AbsY; X, Y and Position setters clear only
        /// this absolute cache, because moving does not change the relative box.
        /// </summary>
        public override CDGRect AbsSpriteBounds
        {
            get
            {
                if (!m_useCachedAbsSpriteBounds || !m_useCachedSpriteBounds || (Parent != null && Parent.cachedSpriteBoundsID != cachedSpriteBoundsID))
                {
                    m_useCachedAbsSpriteBounds = true;
                    // Reading SpriteBounds here also refreshes the relative cache first, so both
                    // flags end up set.
                    CDGRect rel = SpriteBounds;
                    m_cachedAbsSpriteBounds = new CDGRect(AbsX + rel.X, AbsY + rel.Y, rel.Width, rel.Height);
                }
                return m_cachedAbsSpriteBounds;
            }
        }

        /// <summary>
        /// Relative collision-style bounds built from the current frame's bounding box, scaled by
        /// the absolute scale and, when rotated, expanded to the axis-aligned box around its
        /// rotated corners.
        /// </summary>
        public override CDGRect Bounds
        {
            get
            {
                // Unlike SpriteBounds, this checks the force flag first; the parent ID comparison
                // makes every child refresh when the parent publishes a new ID.
                if (m_forceBoundsUpdate || !m_useCachedBounds || (Parent != null && Parent.cachedBoundsID != cachedBoundsID))
                {
                    m_useCachedBounds = true;
                    m_useCachedAbsBounds = false; // just for safety

                    m_forceBoundsUpdate = false;

                    // Get the Parent's ID (if we can)
                    // so that permanent objects can notify all the
                    // layers to update their bounds.
                    if (Parent != null) { cachedBoundsID = Parent.cachedBoundsID; }

                    // Get the bounding box.
                    if (m_spriteDataArray != null)
                    {
                        // Frames are 1-based, so frame 1 reads element 0; this read needs
                        // CurrentFrame to be at least 1.
                        m_calculatedBoundingBox = m_spriteDataArray[CurrentFrame - 1].BoundingBox;

                        if (Flip == SpriteEffects.FlipHorizontally)
                        {
                            // Mirrors the box around the origin: X = 2 with width 4 becomes X =
                            // -6, so the box now covers -6..-2 instead of 2..6.
                            m_calculatedBoundingBox.X = -m_calculatedBoundingBox.X - m_calculatedBoundingBox.Width;
                        }
                    }

                    // Do the calculations...
                    float theRotation = AbsRotation;
                    // Absolute scales already takem into account
                    // the parent's, so we can just ignore them here.
                    float absScaleX = AbsScaleX;
                    float absScaleY = AbsScaleY;

                    if (theRotation == 0f)
                    {
                        // Example: a box at (-6, -10) of size 12 by 20 with scale (2, 1) becomes
                        // (-12, -10) of size 24 by 20.
                        m_cachedBounds = new CDGRect(m_calculatedBoundingBox.X * absScaleX,
                                              m_calculatedBoundingBox.Y * absScaleY,
                                              m_calculatedBoundingBox.Width * absScaleX,
                                              m_calculatedBoundingBox.Height * absScaleY);
                    }
                    else
                    {
                        // Bounding box of the unrotated sprite
                        CDGRect boundUnrotated = new CDGRect(m_calculatedBoundingBox.X * absScaleX,
                                                  m_calculatedBoundingBox.Y * absScaleY,
                                                  m_calculatedBoundingBox.Width * absScaleX,
                                                  m_calculatedBoundingBox.Height * absScaleY);

                        // Update the Point of the upper left corner of the bounding box
                        // That means, rotating it around the origin of the object
                        Vector2 newPoint = CDGMath.RotatedPoint(new Vector2(boundUnrotated.X, boundUnrotated.Y), theRotation);
                        boundUnrotated.X = newPoint.X;
                        boundUnrotated.Y = newPoint.Y;

                        Vector2 parentPosition = Vector2.Zero;

                        // Calculate the new bounding box, considering the sprite's rotation
                        // Get the rotated corners of the bounding box

                        Vector2 p1 = default(Vector2), p2 = default(Vector2), p3 = default(Vector2), p4 = default(Vector2);
                        CDGMath.CalcCorners(ref p1, ref p2, ref p3, ref p4, boundUnrotated, theRotation, parentPosition);

                        float minX = (float)Math.Min(p1.X, Math.Min(p2.X, Math.Min(p4.X, p3.X)));
                        float maxX = (float)Math.Max(p1.X, Math.Max(p2.X, Math.Max(p4.X, p3.X)));
                        float minY = (float)Math.Min(p1.Y, Math.Min(p2.Y, Math.Min(p4.Y, p3.Y)));
                        float maxY = (float)Math.Max(p1.Y, Math.Max(p2.Y, Math.Max(p4.Y, p3.Y)));
                        m_cachedBounds = new CDGRect(minX, minY, maxX - minX, maxY - minY);
                    }

                    // prevent NaNs from breaking the game
                    if (float.IsNaN(m_cachedBounds.X)) { m_cachedBounds.X = 0; }
                    if (float.IsNaN(m_cachedBounds.Y)) { m_cachedBounds.Y = 0; }
                    if (float.IsNaN(m_cachedBounds.Width)) { m_cachedBounds.Width = 0; }
                    if (float.IsNaN(m_cachedBounds.Height)) { m_cachedBounds.Height = 0; }
                }
                return m_cachedBounds;
            }
        }

        /// <summary>
        /// Rebuilds on every read whenever the object has a parent, because a parent's movement
        /// does not clear this object's flags; without a parent the cached value is reused until X,
        /// Y, Position or the relative bounds change.
        /// </summary>
        public override CDGRect AbsBounds
        {
            get
            {
                if (!m_useCachedAbsBounds || !m_useCachedBounds || Parent != null)
                {
                    m_useCachedAbsBounds = true;
                    CDGRect rel = Bounds;
                    m_cachedAbsBounds = new CDGRect(rel.X + AbsX, rel.Y + AbsY, rel.Width, rel.Height);
                }
                return m_cachedAbsBounds;
            }
        }

        /// <summary>
        /// Flipping changes both the mirrored bounding box and the mirrored anchor, so both
        /// relative caches are cleared only when the value actually changes.
        /// </summary>
        public override SpriteEffects Flip
        {
            get
            {
                return base.Flip;
            }
            set
            {
                if (value != base.Flip)
                {
                    m_useCachedBounds = false;
                    m_useCachedSpriteBounds = false;
                }
                base.Flip = value;
            }
        }

        /// <summary>
        /// Rotation, Scale, ScaleX and ScaleY setters all clear the relative bounds caches for the
        /// same reason: each changes the size or orientation of the computed boxes.
        /// </summary>
        public override float Rotation
        {
            get
            {
                return base.Rotation;
            }
            set
            {
                if (value != base.Rotation)
                {
                    m_useCachedBounds = false;
                    m_useCachedSpriteBounds = false;
                }
                base.Rotation = value;
            }
        }

        public override Vector2 Scale
        {
            get
            {
                return base.Scale;
            }
            set
            {
                if (value != base.Scale)
                {
                    m_useCachedBounds = false;
                    m_useCachedSpriteBounds = false;
                }
                base.Scale = value;
            }
        }

        public override float ScaleX
        {
            get
            {
                return base.ScaleX;
            }
            set
            {
                if (value != base.ScaleX)
                {
                    m_useCachedBounds = false;
                    m_useCachedSpriteBounds = false;
                }
                base.ScaleX = value;
            }
        }

        public override float ScaleY
        {
            get
            {
                return base.ScaleY;
            }
            set
            {
                if (value != base.ScaleY)
                {
                    m_useCachedBounds = false;
                    m_useCachedSpriteBounds = false;
                }
                base.ScaleY = value;
            }
        }

        /// <summary>
        /// X, Y and Position setters clear only the absolute caches; the relative boxes stay valid
        /// after a move.
        /// </summary>
        public override float X
        {
            get
            {
                return base.X;
            }
            set
            {
                if (value != base.X)
                {
                    m_useCachedAbsBounds = false;
                    m_useCachedAbsSpriteBounds = false;
                }
                base.X = value;
            }
        }

        public override float Y
        {
            get
            {
                return base.Y;
            }
            set
            {
                if (value != base.Y)
                {
                    m_useCachedAbsBounds = false;
                    m_useCachedAbsSpriteBounds = false;
                }
                base.Y = value;
            }
        }

        public override Vector2 Position
        {
            get
            {
                return base.Position;
            }
            set
            {
                if (value != base.Position)
                {
                    m_useCachedAbsBounds = false;
                    m_useCachedAbsSpriteBounds = false;
                }
                base.Position = value;
            }
        }

        /// <summary>
        /// When flipped horizontally the anchor is mirrored across the frame width in unscaled
        /// pixels: anchor X 10 on a 32-wide frame at scale 1 becomes -10 + 32 = 22.
        /// </summary>
        public Vector2 SSAnchor
        {
            get
            {
                if (Flip == SpriteEffects.FlipHorizontally)
                {
                    return new Vector2(-m_ssAnchor.X + (SSWidth / AbsScaleX), m_ssAnchor.Y);
                }
                return m_ssAnchor;
            }
            internal set
            {
                m_ssAnchor = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        #region Labels and Frames
        /// <summary>
        /// Returns the Index of the first SpriteData whose label matches, or -1 when none matches;
        /// the label overload of PlayAnimation turns -1 into an exception.
        /// </summary>
        public override int GetFrameFromLabel(string label)
        {
            foreach (SpriteData data in m_spriteDataArray)
            {
                if (data.Label == label)
                {
                    return data.Index;
                }
            }
            return -1;
        }
        #endregion Labels and Frames

        #region Hitboxes

        public override int HitboxesCount { get { return m_hitboxArray_count; } }
        // Careful: This array can have empty indexes inside.
        //          Only trust the "HitboxesCount" property.
        public override Hitbox[] HitboxesArray { get { return (Hitbox[])m_hitboxArray; } }

        /// <summary>
        /// Rebuilds the absolute hitbox list from scratch: the count is reset first, so hitboxes
        /// from the previous frame are never carried over. An inactive object ends with zero
        /// hitboxes but is still marked as calculated.
        /// </summary>
        public override void UpdateHitboxes()
        {
            m_hitboxArray_count = 0;

            if (Active)
            {
                // Normal animations hitboxes
                ConvertToAbsHitboxes((Hitbox[])m_spriteDataArray[CurrentFrame - 1].HitboxArray,
                                    m_spriteDataArray[CurrentFrame - 1].HitboxArray_count);
                // Static hitboxes
                ConvertToAbsHitboxes((Hitbox[])m_staticHitboxArray, m_staticHitboxArray_count);
            }
            
            HitboxesCalculated = true;
        }

        #endregion Hitboxes

        #endregion

        #region Creation and Initialization

        // Constructors only that call the private Initialize
        public SpriteObj(string spriteName="")
        {
            Initialize(spriteName);
        }

        /// <summary>
        /// Resolves the index to a name through SpriteLibrary and then follows the same path as the
        /// name constructor.
        /// </summary>
        public SpriteObj(int spriteIndex)
        {
            string spriteName = SpriteLibrary.GetSpriteNameFromIndex(spriteIndex);
            Initialize(spriteName);
        }

        /// <summary>
        /// Allocates the hitbox storage before ChangeSprite, because ChangeSprite resets to frame 1
        /// and later code relies on these arrays existing.
        /// </summary>
        private void Initialize(string spriteName)
        {
            // Arrays
            m_hitboxArray = new Hitbox[128];
            // Starts from a 128-slot array for absolute hitboxes and a 64-slot array for static
            // ones; the counters, not the array lengths, mark how many entries are in use.
            m_hitboxArray_count = 0;

            m_staticHitboxArray = new Hitbox[64];
            m_staticHitboxArray_count = 0;

            // The speed is set to 1/60, 60 frames per second.
            m_animationSpeed = 1f / 60f;

            // With the default empty name ChangeSprite returns at once, so no texture or frame
            // data is loaded and the frame stays at 0.
            ChangeSprite(spriteName);
        }

        /// <summary>
        /// Stores the sprite as its library index plus the current frame number, so a state can be
        /// rebuilt through the index constructor and GoToFrame.
        /// </summary>
        public override void ToGameObjState(ref GameObjState state)
        {
            base.ToGameObjState(ref state);

            state.sprite = SpriteLibrary.GetIndexFromSpriteName(spriteName);
            state.frame = CurrentFrame;
        }

        #endregion

        #region Sprite Handling
        /// <summary>
        /// Looks up the name for the index and defers to the name overload.
        /// </summary>
        public override void ChangeSprite(int spriteIndex)
        {
            string spriteName = SpriteLibrary.GetSpriteNameFromIndex(spriteIndex);
            ChangeSprite(spriteName);
        }

        /// <summary>
        /// A null or empty name is ignored silently, and an unknown name is only logged; in both
        /// cases the current sprite is kept.
        /// </summary>
        public override void ChangeSprite(string spriteName)
        {
            if (spriteName != "" && spriteName != null)
            {
                if (SpriteLibrary.HasSprite(spriteName))
                {
                    // Default attributes, that don't change between sprites
                    if (m_spriteName != spriteName || m_sprite == null || m_sprite.IsDisposed)
                    {
                        // This is a fix to the animation broken when changing a sprite
                        if (m_spriteDataArray != null && m_spriteDataArray.Length > 0)
                        {
                            Array.Clear(m_spriteDataArray, 0, m_spriteDataArray.Length);
                        }
                        if (m_tweenDataArray != null && m_tweenDataArray.Length > 0)
                        {
                            Array.Clear(m_tweenDataArray, 0, m_tweenDataArray.Length);
                        }

                        SpritesheetObj so = SpriteLibrary.GetSpritesheetObj(spriteName);
                        m_spritesheetPath = so.SpritesheetPath;

                        m_spriteDataArray = so.GetSpriteDataArray();
                        m_totalFrames = m_spriteDataArray.Length;
                        m_sprite = so.SSTexture;

                        m_tweenDataArray = so.GetTweenDataArray();
                        if (m_tweenDataArray.Length > 0)
                        {
                            // The tween length is the Index of the last keyframe, so keyframes at
                            // indexes 1, 11 and 21 give 21 tween frames.
                            m_totalTweenFrames = m_tweenDataArray[m_tweenDataArray.Length - 1].Index;
                        }
                        else
                        {
                            m_totalTweenFrames = 0;
                        }

                        m_spriteName = so.SpriteName;
                        // Makes the GoToFrame(1) below copy the new frame data even when the
                        // object was already on frame 1 of the old sprite.
                        m_spriteJustChanged = true;
                    }

                    // Reset the animations...
                    GoToFrame(1);
                    StopAnimation();
                    m_isLooping = false;
                    m_isAnimationPaused = false;
                    // Make sure the bounds are updated
                    m_forceBoundsUpdate = true;
                    m_forceSpriteBoundsUpdate = true;
                    // Make sure the hitboxes are recalculated
                    HitboxesCalculated = false;
                }
                else
                {
                    CDConsole.Log("Failed to change sprite to " + spriteName + ". Reason: Sprite does not exist.");
                }
            }
        }

        /// <summary>
        /// Copies the frame's source rectangle, anchor, label and size into fields that Draw and
        /// the bounds use. The index is 1-based and must not exceed TotalFrames, since it reads
        /// m_spriteDataArray[index - 1]; 0 or below is ignored.
        /// </summary>
        public override void GoToFrame(int index)
        {
            if (index <= 0) { return; }
            // Repeating the current frame is a no-op unless a sprite change just happened, in
            // which case the data must be recopied from the new arrays.
            if (index == m_currentFrame && !m_spriteJustChanged) { return; }
            m_spriteJustChanged = false;

            // Bounds and hitboxes depend on the frame, so they are invalidated only on a real
            // change.
            if (m_currentFrame != index)
            {
                HitboxesCalculated = false;
                m_useCachedBounds = false;
                m_useCachedSpriteBounds = false;
            }

            m_currentFrame = index;

            SpriteData data = m_spriteDataArray[m_currentFrame - 1];

            m_spritesheetRect.X = data.SSX;
            m_spritesheetRect.Y = data.SSY;
            m_spritesheetRect.Width = data.SSWidth;
            m_spritesheetRect.Height = data.SSHeight;

            SSAnchor = new Vector2(data.AnchorX, data.AnchorY);
            m_currentLabel = data.Label;
            
            // These should NOT be multiplied by the scale,
            // because that is taken into account when drawing
            m_ssWidth = data.SSWidth;
            m_ssHeight = data.SSHeight;

            m_isBlank = false;
            // Only the exact label "BLANK" hides the frame; every other frame clears the flag, so
            // leaving a blank frame makes the sprite visible again.
            if (m_currentLabel == "BLANK")
            {
                m_isBlank = true;
            }
        }

        /// <summary>
        /// Jumps to a frame and then replays dt seconds of animation from it. It does not consult
        /// or clear m_spriteJustChanged, and it always recopies the frame data.
        /// </summary>
        public override void GoToFrameAndAdvance(int index, float dt)
        {
            if (index <= 0) { return; }

            if (m_currentFrame != index)
            {
                HitboxesCalculated = false;
                m_useCachedBounds = false;
                m_useCachedSpriteBounds = false;
            }

            m_currentFrame = index;

            SpriteData data = m_spriteDataArray[m_currentFrame - 1];

            m_spritesheetRect = new CDGRect(data.SSX, data.SSY, data.SSWidth, data.SSHeight);

            SSAnchor = new Vector2(data.AnchorX, data.AnchorY);
            m_currentLabel = data.Label;

            // Starts the per-frame timer at zero so that only the dt passed in decides how far the
            // animation runs from this frame.
            m_elapsedFrameTime = 0;
            // These should NOT be multiplied by the scale,
            // because that is taken into account when drawing
            m_ssWidth = data.SSWidth;
            m_ssHeight = data.SSHeight;

            // Steps one frame for each whole AnimationSpeed in dt: with a speed of 1/60 and dt =
            // 0.04, it steps twice (0.04, then about 0.0233) and stops with about 0.0067 left.
            while (dt > 0 && AnimationSpeed > 0 && dt >= AnimationSpeed && IsAnimating && !IsAnimationPaused && TotalFrames > 1)
            {
                GoToNextFrame();
                dt -= AnimationSpeed;
            }
            // The leftover fraction becomes the timer, so the next AdvanceFrames call continues
            // part-way into the current frame.
            if (dt > 0 && IsAnimating && !IsAnimationPaused && TotalFrames > 1)
            {
                m_elapsedFrameTime = dt;
            }
        }

        /// <summary>
        /// Moves one step within the range set by PlayAnimation; the range runs forward when the
        /// start index is at or below the end index and backward otherwise. At the end of the range
        /// it wraps, reverses or stops, depending on the looping and reverse flags.
        /// </summary>
        public override void GoToNextFrame()
        {
            if (m_startingIndex <= m_endingIndex)
            {
                // 1, 2, 3, ..., N
                if (CurrentFrame >= m_endingIndex && IsLooping)
                {
                    if (IsReverseLooped)
                    {
                        // Reverse looping swaps the range and keeps looping. For 1..5 at frame 5,
                        // the new range is 5..1, GoToFrame(5) changes nothing, and GoToFrame(4)
                        // makes the next frame shown 4, so frame 5 is not shown twice.
                        PlayAnimation(m_endingIndex, m_startingIndex, true, true);
                        GoToFrame(m_startingIndex - 1);
                    }
                    else
                    {
                        // Plain looping jumps straight back to the first frame of the range.
                        GoToFrame(m_startingIndex);
                    }
                }
                else if (CurrentFrame >= m_endingIndex && !IsLooping)
                {
                    if (IsReverseLooped)
                    {
                        // A reversed non-looping play runs once back toward the original start;
                        // once that reversed range ends with reverseLoop false, the animation
                        // stops.
                        PlayAnimation(m_endingIndex, m_startingIndex, false, false);
                        GoToFrame(m_startingIndex - 1);
                    }
                    else
                    {
                        // Stopping leaves the object on the last frame of the range.
                        StopAnimation();
                    }
                }
                else
                {
                    GoToFrame(CurrentFrame + 1);
                }
            }
            else
            {
                // N, N-1, N-2, ..., 1
                if (CurrentFrame <= m_endingIndex && IsLooping)
                {
                    if (IsReverseLooped)
                    {
                        PlayAnimation(m_endingIndex, m_startingIndex, true, true);
                        // Mirror of the forward case: for 5..1 at frame 1, the range becomes 1..5
                        // and playback continues from frame 2.
                        GoToFrame(m_startingIndex + 1);
                    }
                    else
                    {
                        GoToFrame(m_startingIndex);
                    }
                }
                else if (CurrentFrame <= m_endingIndex && !IsLooping)
                {
                    if (IsReverseLooped)
                    {
                        PlayAnimation(m_endingIndex, m_startingIndex, false, false);
                        GoToFrame(m_startingIndex + 1);
                    }
                    else
                    {
                        StopAnimation();
                    }
                }
                else
                {
                    GoToFrame(CurrentFrame - 1);
                }
            }
        }

        /// <summary>
        /// Sets Rotation by linear interpolation between evenly spaced tween keyframes; at least
        /// two keyframes are needed, and indexes above totalTweenFrames do nothing.
        /// </summary>
        public void GoToTweenFrame(int index)
        {
            if (m_tweenDataArray.Length > 1)
            {
                if (index < totalTweenFrames)
                {
                    // Keyframe spacing uses integer division: 21 frames over 3 keyframes gives 21
                    // / 2 = 10 frames between keys.
                    int jumpBetweenKeyFrames = m_totalTweenFrames / (m_tweenDataArray.Length - 1);

                    m_currentTweenFrame = index;

                    // Maps the tween frame to a fractional keyframe position: frame 15 with
                    // spacing 10 gives f = 1.4, so keyframes 1 and 2 are blended with a weight of
                    // 0.4.
                    float f = ((float)(m_currentTweenFrame - 1) / (float)jumpBetweenKeyFrames);
                    TweenData data = m_tweenDataArray[(int)f];
                    TweenData nextData = m_tweenDataArray[(int)f + 1];

                    float remainder = f - (int)f;
                    // Example: keyframe rotations of 30 and 80 at f = 1.4 give 30 + (80 - 30) *
                    // 0.4 = 50.
                    float rotationDistance = (nextData.Rotation - data.Rotation) * remainder;

                    Rotation = data.Rotation + rotationDistance;
                }
                else if (index == totalTweenFrames)
                {
                    TweenData data = m_tweenDataArray[m_tweenDataArray.Length - 1];
                    Rotation = data.Rotation;
                }
            }
        }

        /// <summary>
        /// Wraps to 1 as soon as the next frame would reach totalTweenFrames, so this path never
        /// selects the exact last tween frame.
        /// </summary>
        public void GoToNextTweenFrame()
        {
            int nextFrame = currentTweenFrame + 1;
            if (nextFrame >= totalTweenFrames) { nextFrame = 1; }

            GoToTweenFrame(nextFrame);
        }

        #endregion

        #region Animations
        // Animations
        public override void PlayAnimation(int startIndex, int endIndex, bool loopAnimation = false, bool reverseLoop = false)
        {
            // Clamps both ends into 1..TotalFrames: PlayAnimation(0, 99) on an 8-frame sprite
            // plays 1..8.
            if (startIndex < 1) { startIndex = 1; }
            if (startIndex > TotalFrames) { startIndex = TotalFrames; }
            if (endIndex < 1) { endIndex = 1; }
            if (endIndex > TotalFrames) { endIndex = TotalFrames; }

            this.m_startingIndex = startIndex;
            this.m_endingIndex = endIndex;
            this.m_isAnimating = true;
            this.m_isAnimationPaused = false;
            this.m_isReverseLooped = reverseLoop;
            this.m_isLooping = loopAnimation;
            // Clears the timer so the first frame gets a full AnimationSpeed before the first
            // step.
            this.m_elapsedFrameTime = 0;
            GoToFrame(m_startingIndex);
        }

        public override void PlayAnimation(bool loopAnimation = false, bool reverseLoop = false)
        {
            PlayAnimation(1, TotalFrames, loopAnimation, reverseLoop);
        }

        /// <summary>
        /// Passes a start index higher than the end index, which makes GoToNextFrame walk backward
        /// through the frames.
        /// </summary>
        public override void PlayReverseAnimation(bool loopAnimation = false, bool reverseLoop = false)
        {
            PlayAnimation(TotalFrames, 1, loopAnimation, reverseLoop);
        }

        /// <summary>
        /// Labels are resolved with GetFrameFromLabel; a missing label throws instead of falling
        /// back to a frame number.
        /// </summary>
        public override void PlayAnimation(string startLabel, string endLabel, bool loopAnimation = false, bool reverseLoop = false)
        {
            int startIndex = GetFrameFromLabel(startLabel);
            int endIndex = GetFrameFromLabel(endLabel);
            if (startIndex == -1)
            {
                throw new Exception("Could not find label: " + startLabel);
            }
            if (endIndex == -1)
            {
                throw new Exception("Could not find label: " + endLabel);
            }
            PlayAnimation(startIndex, endIndex, loopAnimation, reverseLoop);
        }

        /// <summary>
        /// Only clears the animating flag, so the current frame stays displayed and its data stays
        /// in place.
        /// </summary>
        public override void StopAnimation()
        {
            m_isAnimating = false;
        }

        /// <summary>
        /// Pausing keeps the range and timer; AdvanceFrames simply stops adding time until
        /// ResumeAnimation.
        /// </summary>
        public override void PauseAnimation()
        {
            m_isAnimationPaused = true;
        }

        public override void ResumeAnimation()
        {
            m_isAnimationPaused = false;
        }

        #endregion

        #region Tweens

        /// <summary>
        /// Does nothing on a sprite without tween frames; otherwise it sets the first tween frame's
        /// rotation straight away.
        /// </summary>
        public override void PlayTween(bool loop = false, bool reverse = false, bool reverseLoop = false)
        {
            if (totalTweenFrames > 0)
            {
                m_isTweening = true;
                GoToTweenFrame(1);
            }
        }

        /// <summary>
        /// Pauses Tweener tweens that involve this object and also sets the flag that gates
        /// AdvanceTweenFrames.
        /// </summary>
        public override void PauseTween()
        {
            Tweener.Tween.PauseAllContaining(this);
            m_isTweenPaused = true;
        }

        public override void ResumeTween()
        {
            Tweener.Tween.ResumeAllContaining(this);
            m_isTweenPaused = false;
        }

        public override void StopTween()
        {
            Tweener.Tween.StopAllContaining(this, false);
        }

        #endregion
        
        // For updating
        // /!\ WARNING /!\
        // Add this code wherever you want the animation to be updated
        public void AdvanceFrames(float elapsedSeconds)
        {
            // When the same elapsed value as the previous call is passed again, the animation does
            // not advance on this call.
            if (elapsedSeconds != m_storedElapsedTime)
            {
                if (IsAnimating)
                {
                    if (!IsAnimationPaused && TotalFrames > 1)
                    {
                        m_elapsedFrameTime += elapsedSeconds;
                        if (m_elapsedFrameTime >= AnimationSpeed)
                        {
                            m_elapsedFrameTime -= AnimationSpeed;
                            GoToNextFrame();
                        }
                    }
                }
            }
            m_storedElapsedTime = elapsedSeconds;
        }

        /// <summary>
        /// The elapsed time is not used: each qualifying call moves exactly one tween frame, so
        /// tween speed follows the call rate.
        /// </summary>
        public void AdvanceTweenFrames(float elapsedSeconds)
        {
            if (isTweening && !IsTweenPaused && totalTweenFrames > 1)
            {
                GoToNextTweenFrame();
            }
        }

        // Draws the sprite using the camera given.
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Draw also drives the frame animation, so a sprite that is never drawn does not
            // animate unless AdvanceFrames is called elsewhere.
            AdvanceFrames(elapsedSeconds);
            if (Sprite != null
                && Visible
                && !m_isBlank
                && Opacity > 0
                && (forceDraw || (!forceDraw && camera.RelBounds.Intersects(AbsBounds))))
                {
                    if (!forceWholeMovements)
                    {
                        // The frame rectangle picks the source region in the sheet, and the origin
                        // combines the object anchor with the frame anchor; rotation is stored in
                        // degrees and converted here.
                        camera.Draw(Sprite,
                                    AbsPosition + inAirOffset,
                                    SpritesheetRect.ToRectangle(),
                                    TextureColor * AbsOpacity,
                                    MathHelper.ToRadians(AbsRotation),
                                    AbsAnchor + SSAnchor,
                                    AbsScale,
                                    Flip,
                                    AbsLayer);

                        if (SpriteObj.drawShadow)
                        {
                            // Extra semi-transparent tinted copies are drawn only when the offset
                            // length exceeds about 0.22 (its square above 0.05), so tiny offsets
                            // draw nothing extra.
                            if (inAirOffset.LengthSquared() > 0.05)
                            {
                                camera.Draw(Sprite,
                                            AbsPosition,
                                            SpritesheetRect.ToRectangle(),
                                            new Color(0, 127, 255, 127),
                                            MathHelper.ToRadians(AbsRotation),
                                            AbsAnchor + SSAnchor,
                                            AbsScale,
                                            Flip,
                                            AbsLayer);
                            }
                            if (networkOffset.LengthSquared() > 0.05)
                            {
                                camera.Draw(Sprite,
                                            AbsPosition + networkOffset,
                                            SpritesheetRect.ToRectangle(),
                                            new Color(255, 127, 0, 127),
                                            MathHelper.ToRadians(AbsRotation),
                                            AbsAnchor + SSAnchor,
                                            AbsScale,
                                            Flip,
                                            AbsLayer);
                            }
                        }
                    }
                    else
                    {
                        // In whole-movement mode, position and origin are truncated toward zero,
                        // so 10.7 draws at 10 and -3.4 at -3; no outline copies are drawn in this
                        // mode.
                        Vector2 absPos = AbsPosition + inAirOffset;
                        absPos.X = (int)absPos.X;
                        absPos.Y = (int)absPos.Y;
                        Vector2 absAn = AbsAnchor + SSAnchor;
                        absAn.X = (int)absAn.X;
                        absAn.Y = (int)absAn.Y;
                        camera.Draw(Sprite,
                                    absPos,
                                    SpritesheetRect.ToRectangle(),
                                    TextureColor * AbsOpacity,
                                    MathHelper.ToRadians(AbsRotation),
                                    absAn,
                                    AbsScale,
                                    Flip,
                                    AbsLayer);
                    }
                }
        }
        
        #region Static Hitboxes
        /// <summary>
        /// Appends to the static list with no bounds check; the hitbox is stored in object-relative
        /// coordinates and converted on each UpdateHitboxes.
        /// </summary>
        public virtual void AddStaticHitbox(Hitbox hitbox)
        {
            m_staticHitboxArray[m_staticHitboxArray_count++] = hitbox;
        }

        /// <summary>
        /// Resets only the count; old entries stay in the array and are overwritten by later
        /// additions.
        /// </summary>
        public virtual void ClearStaticHitboxes()
        {
            m_staticHitboxArray_count = 0;
        }
        #endregion Static Hitboxes

        #region Collision Responses

        // Called when something INSIDE this object collides with
        // something OUTSIDE of this object.
        //
        // Arguments:
        // - mtd: The vector with the minimal translation distance,
        //        to get outside of whatever it collided with.
        // - thisBox: The hitbox withiin "this" that collided.
        // - otherBox: The hitbox of the object that "this" collided with.
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
            // Only weighted objects react, and only when the colliding hitbox inside this object
            // is a terrain hitbox.
            if (Weighted == true && thisBox.Type == HitboxType.Terrain)
            {
                // A negative Y push means the object is moved up out of what it hit, so its
                // vertical acceleration is reset to zero.
                if (mtd.Y < 0)
                {
                    AccelerationY = 0;
                }
                // Going through the Position setter also clears the absolute bounds caches.
                Position += mtd;
            }
        }

        #endregion

        #region Helper "Private" methods
        // Transforms hitboxes from relative coordinates to absolute coordinates.
        //
        // Must be called in the "multiple hitboxes" stage.
        protected virtual void ConvertToAbsHitboxes(List<Hitbox> hbList)
        {
            // Same transform as the array overload, applied to every item in the list; results are
            // appended after the current m_hitboxArray_count.
            if (hbList.Count == 0) { return; }
            float theRotation = AbsRotation;
            float absX = AbsX;
            float absY = AbsY;
            float absScaleX = AbsScaleX;
            float absScaleY = AbsScaleY;
            SpriteEffects theFlipping = Flip;

            foreach (Hitbox hb in hbList)
            {
                m_hitboxVectorHelper.X = hb.X;
                m_hitboxVectorHelper.Y = hb.Y;

                // An unrotated box is mirrored as a whole (X = 2, width 4 becomes -6); a rotated
                // box only has its X negated, and below its width and height are swapped and its
                // angle becomes 90 minus its own rotation.
                if (theFlipping == SpriteEffects.FlipHorizontally && hb.Rotation == 0f)
                {
                    m_hitboxVectorHelper.X = -m_hitboxVectorHelper.X - hb.Width;
                }
                else if (theFlipping == SpriteEffects.FlipHorizontally && hb.Rotation != 0f)
                {
                    m_hitboxVectorHelper.X = -hb.X;
                }

                // Offsets are rotated around the object's origin by its absolute rotation before
                // scaling and translating, unless hitbox rotation is disabled.
                if (theRotation != 0 && !DisableHitboxRotation)
                {
                    m_hitboxVectorHelper = CDGMath.RotatedPoint(m_hitboxVectorHelper, theRotation);
                }

                // Example: an offset of (3, -2) with scale (2, 2) at absolute position (100, 50)
                // gives (106, 46).
                m_hitboxHelper.X = m_hitboxVectorHelper.X * absScaleX + absX;
                m_hitboxHelper.Y = m_hitboxVectorHelper.Y * absScaleY + absY;
                if (Flip == SpriteEffects.FlipHorizontally && hb.Rotation != 0f)
                {
                    m_hitboxHelper.Width = hb.Height * absScaleY;
                    m_hitboxHelper.Height = hb.Width * absScaleX;
                    m_hitboxHelper.Rotation = 90 - hb.Rotation + theRotation;
                }
                else
                {
                    m_hitboxHelper.Width = hb.Width * absScaleX;
                    m_hitboxHelper.Height = hb.Height * absScaleY;
                    m_hitboxHelper.Rotation = hb.Rotation + theRotation;
                }
                // With rotation disabled, the output angle is zero even for a flipped, rotated
                // source box.
                if (DisableHitboxRotation) { m_hitboxHelper.Rotation = 0f; }
                m_hitboxHelper.Type = hb.Type;

                // Each result is built in the shared helper and then stored at the next free slot.
                m_hitboxArray[m_hitboxArray_count++] = m_hitboxHelper;
            }
        }

        // Transforms hitboxes from relative coordinates to absolute coordinates.
        //
        // Must be called in the "multiple hitboxes" stage.
        protected virtual void ConvertToAbsHitboxes(Hitbox[] hbArray, int hbArray_count)
        {
            // Converts the first hbArray_count entries from frame-relative to absolute coordinates
            // and appends them after the current m_hitboxArray_count, so calls add up until
            // UpdateHitboxes resets the count.
            if (hbArray_count <= 0) { return; }
            float theRotation = AbsRotation;
            float absX = AbsX;
            float absY = AbsY;
            float absScaleX = AbsScaleX;
            float absScaleY = AbsScaleY;
            SpriteEffects theFlipping = Flip;

            for (int i = 0; i < hbArray_count; i++)
            {
                Hitbox hb = hbArray[i];

                m_hitboxVectorHelper.X = hb.X;
                m_hitboxVectorHelper.Y = hb.Y;

                // Flip handling: an unrotated box is mirrored across the origin, including its
                // width, while a rotated box has only its X negated and gets swapped dimensions
                // and a 90 minus rotation angle below.
                if (theFlipping == SpriteEffects.FlipHorizontally && hb.Rotation == 0f)
                {
                    m_hitboxVectorHelper.X = -m_hitboxVectorHelper.X - hb.Width;
                }
                else if (theFlipping == SpriteEffects.FlipHorizontally && hb.Rotation != 0f)
                {
                    m_hitboxVectorHelper.X = -hb.X;
                }

                // Rotation is around the object's origin and happens before scaling, so the scale
                // is applied along the world axes after rotating.
                if (theRotation != 0 && !DisableHitboxRotation)
                {
                    m_hitboxVectorHelper = CDGMath.RotatedPoint(m_hitboxVectorHelper, theRotation);
                }

                // Scales the rotated offset by the absolute scale and then adds the absolute
                // position; offset (3, -2), scale 2 and position (100, 50) give (106, 46).
                m_hitboxHelper.X = m_hitboxVectorHelper.X * absScaleX + absX;
                m_hitboxHelper.Y = m_hitboxVectorHelper.Y * absScaleY + absY;
                if (Flip == SpriteEffects.FlipHorizontally && hb.Rotation != 0f)
                {
                    // For a flipped, rotated box, the width takes the scaled height and the height
                    // takes the scaled width, matching the 90 minus rotation angle set next.
                    m_hitboxHelper.Width = hb.Height * absScaleY;
                    m_hitboxHelper.Height = hb.Width * absScaleX;
                    m_hitboxHelper.Rotation = 90 - hb.Rotation + theRotation;
                }
                else
                {
                    m_hitboxHelper.Width = hb.Width * absScaleX;
                    m_hitboxHelper.Height = hb.Height * absScaleY;
                    m_hitboxHelper.Rotation = hb.Rotation + theRotation;
                }
                if (DisableHitboxRotation) { m_hitboxHelper.Rotation = 0f; }
                m_hitboxHelper.Type = hb.Type;

                // Every converted hitbox goes through the shared helper and is stored at the next
                // free slot of m_hitboxArray.
                m_hitboxArray[m_hitboxArray_count++] = m_hitboxHelper;
            }
        }

        #endregion

        #region Destructor and Clones
        /// <summary>
        /// Runs only once: it drops the texture reference without disposing the texture, clears and
        /// releases the frame and tween data and the hitbox storage, then disposes the base.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_sprite = null;

                if (m_spriteDataArray != null)
                {
                    Array.Clear(m_spriteDataArray, 0, m_spriteDataArray.Length);
                }
                m_spriteDataArray = null;

                if (m_tweenDataArray != null)
                {
                    Array.Clear(m_tweenDataArray, 0, m_tweenDataArray.Length);
                }
                m_tweenDataArray = null;

                m_hitboxArray_count = 0;
                m_hitboxArray = null;

                m_staticHitboxArray_count = 0;
                m_staticHitboxArray = null;

                base.Dispose();
            }
        }

        /// <summary>
        /// The clone is built from the sprite name, so its constructor loads the same sprite and
        /// resets it to frame 1, stopped; PopulateClone then copies the shown settings.
        /// </summary>
        public override GameObj CreateClone()
        {
            SpriteObj clone = new SpriteObj(m_spriteName);
            PopulateClone(clone);
            return clone;
        }

        // This will be called whenever a clone is created...
        // So this way we can save the current settings from
        // the original and make it mirror that.
        public override void PopulateClone(object obj)
        {
            // Base settings are copied first, then the visibility flag.
            base.PopulateClone(obj);

            SpriteObj clone = obj as SpriteObj;

            clone.Visible = this.Visible;
        }
        #endregion
    }
}
