using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;

namespace JalmeVik
{
    /// <summary>
    /// The base of every object of the engine: its place, look, movement and physics settings.
    /// Position, rotation, scale, flip, opacity and layer are the object's own; their Abs forms are the ones it has on
    /// screen, which follow the ContainerObj that holds it (Parent): its position is taken from the parent's anchor,
    /// mirrored if the parent is flipped, scaled and turned with the parent.
    /// Rotation is in degrees; Orientation (the direction the object faces when it turns, see CDGMath.TurnToFace) is
    /// in radians.
    /// </summary>
    public abstract class GameObj : IPhysicsObj, IDisposableObj, IPositionalObj
    {
        #region Fields

        // Public: the game's layer drawing moves objects for parallax without the setters, then resets the caches,
        // and its text drawing skips unseen texts by these.
        public Vector2 m_position;
        public bool m_visible = true;
        public Vector2 m_scale = Vector2.One;
        public float m_opacity = 1;
        public bool m_useCachedAbsPosition;
        public bool m_useCachedAbsBounds;
        public bool m_useCachedAbsSpriteBounds;
        public bool m_disableParallaxReset;

        // Set from the Parent's ids when a child caches its bounds; a container changes them when it moves.
        public int cachedBoundsID;
        public int cachedSpriteBoundsID;

        // Where an object is drawn away from its position: in the air, and (debug shadow) where the network puts it.
        public Vector2 inAirOffset;
        public Vector2 networkOffset;

        protected bool m_active = true;
        protected Vector2 m_anchor;
        protected float m_rotation;
        protected Color m_textureColor = Color.White;
        protected SpriteEffects m_flip;
        protected float m_layer;
        protected float m_orientation;
        protected Vector2 m_heading;
        protected Vector2 m_acceleration;
        protected int m_objType;

        private Vector2 m_cachedAbsPosition;
        private string m_tag;
        private bool m_forceDraw;
        private bool m_forceWholeMovements;
        private bool m_disableHitboxRotation;
        private bool m_isDisposed;

        #endregion

        #region Identity

        public string Name { get; set; }
        public virtual string Tag { get { return m_tag; } set { m_tag = value; } }
        public uint GUID { get; set; }
        public int objType { get { return m_objType; } set { m_objType = value; } }

        public ContainerObj Parent { get; set; }
        public bool hasParent { get { return Parent != null; } }

        #endregion

        #region Position and anchor

        public virtual Vector2 Position
        {
            get { return m_position; }
            set
            {
                m_position = value;
                m_useCachedAbsPosition = false;
            }
        }

        public virtual float X
        {
            get { return m_position.X; }
            set
            {
                m_position.X = value;
                m_useCachedAbsPosition = false;
            }
        }

        public virtual float Y
        {
            get { return m_position.Y; }
            set
            {
                m_position.Y = value;
                m_useCachedAbsPosition = false;
            }
        }

        /// <summary>False once the position has changed since AbsPosition was last worked out (always, for a child).</summary>
        public bool UseCachedAbsPosition { get { return m_useCachedAbsPosition && Parent == null; } }

        public Vector2 AbsPosition
        {
            get
            {
                if (!m_useCachedAbsPosition || Parent != null)
                {
                    m_useCachedAbsPosition = true;
                    m_cachedAbsPosition = m_position;
                    if (Parent != null)
                    {
                        Vector2 offset = m_position - Parent.Anchor;
                        if (Parent.Flip == SpriteEffects.FlipHorizontally) { offset.X = -offset.X; }
                        m_cachedAbsPosition = Parent.AbsPosition + CDGMath.RotatedPoint(offset * Parent.AbsScale, Parent.AbsRotation);
                    }
                }
                return m_cachedAbsPosition;
            }
        }

        public float AbsX { get { return AbsPosition.X; } }
        public float AbsY { get { return AbsPosition.Y; } }

        /// <summary>The point of the object (before scaling) that stands on its position, and that it turns about.</summary>
        public virtual Vector2 Anchor
        {
            get { return m_anchor; }
            set { m_anchor = value; }
        }

        public virtual float AnchorX
        {
            get { return Anchor.X; }
            set { Anchor = new Vector2(value, m_anchor.Y); }
        }

        public virtual float AnchorY
        {
            get { return Anchor.Y; }
            set { Anchor = new Vector2(m_anchor.X, value); }
        }

        public Vector2 AbsAnchor { get { return Anchor; } }

        #endregion

        #region Rotation, scale, flip

        public virtual float Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        public float AbsRotation
        {
            get
            {
                if (Parent == null) { return Rotation; }
                return Parent.AbsRotation + (Parent.Flip == SpriteEffects.FlipHorizontally ? -Rotation : Rotation);
            }
        }

        public virtual Vector2 Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }

        public virtual float ScaleX
        {
            get { return m_scale.X; }
            set { m_scale.X = value; }
        }

        public virtual float ScaleY
        {
            get { return m_scale.Y; }
            set { m_scale.Y = value; }
        }

        public Vector2 AbsScale { get { return Parent == null ? Scale : Parent.AbsScale * Scale; } }
        public float AbsScaleX { get { return AbsScale.X; } }
        public float AbsScaleY { get { return AbsScale.Y; } }

        public virtual SpriteEffects Flip
        {
            get { return m_flip; }
            set { m_flip = value; }
        }

        #endregion

        #region Look

        public virtual bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public bool Active
        {
            get { return m_active; }
            set { m_active = value; }
        }

        public virtual float Opacity
        {
            get { return m_opacity; }
            set { m_opacity = value; }
        }

        public float AbsOpacity { get { return Parent == null ? Opacity : Parent.AbsOpacity * Opacity; } }

        public virtual Color TextureColor
        {
            get { return m_textureColor; }
            set { m_textureColor = value; }
        }

        /// <summary>The depth the object is drawn at; a child's adds to its parent's.</summary>
        public float Layer
        {
            get { return m_layer; }
            set { m_layer = value; }
        }

        public float AbsLayer { get { return Parent == null ? Layer : Parent.AbsLayer + Layer; } }

        /// <summary>Draws the object even when it lies outside the camera's view (as for screen-space UI).</summary>
        public bool forceDraw
        {
            get { return m_forceDraw || (Parent != null && Parent.forceDraw); }
            set { m_forceDraw = value; }
        }

        /// <summary>Draws at whole pixels. A child takes its parent's unless overrideForceWholeMovements.</summary>
        public bool forceWholeMovements
        {
            get { return Parent == null || overrideForceWholeMovements ? m_forceWholeMovements : Parent.forceWholeMovements; }
            set { m_forceWholeMovements = value; }
        }

        public bool overrideForceWholeMovements { get; set; }

        #endregion

        #region Movement

        /// <summary>The direction of movement, kept as a unit vector when set whole.</summary>
        public Vector2 Heading
        {
            get { return m_heading; }
            set { m_heading = value == Vector2.Zero ? value : Vector2.Normalize(value); }
        }

        public float HeadingX
        {
            get { return m_heading.X; }
            set { m_heading.X = value; }
        }

        public float HeadingY
        {
            get { return m_heading.Y; }
            set { m_heading.Y = value; }
        }

        public float Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }

        /// <summary>Degrees a second that CDGMath.TurnToFace turns the Orientation by.</summary>
        public float TurnSpeed { get; set; }

        /// <summary>The velocity (pixels a second) that UpdatePhysics moves the object by.</summary>
        public Vector2 Acceleration
        {
            get { return m_acceleration; }
            set { m_acceleration = value; }
        }

        public float AccelerationX
        {
            get { return m_acceleration.X; }
            set { m_acceleration.X = value; }
        }

        public float AccelerationY
        {
            get { return m_acceleration.Y; }
            set { m_acceleration.Y = value; }
        }

        #endregion

        #region Physics

        public LinkedListNode<IPhysicsObj> Node { get; set; }
        public PhysicsManager PhysicsManager { get; set; }

        /// <summary>Whether gravity pulls the object in UpdatePhysics.</summary>
        public bool Weighted { get; set; }
        public virtual bool Collidable { get; set; }
        /// <summary>A rigid body does not move in the physics update, and two rigid bodies do not collide.</summary>
        public bool rigidBody { get; set; } = true;
        public bool terrainCollidable { get; set; } = true;
        public bool weaponCollidable { get; set; } = true;
        public int CollisionID { get; set; }
        public bool HitboxesCalculated { get; set; }

        /// <summary>Keeps hitboxes upright whatever the rotation; a child follows its parent's setting too.</summary>
        public bool DisableHitboxRotation
        {
            get { return m_disableHitboxRotation || (Parent != null && Parent.DisableHitboxRotation); }
            set { m_disableHitboxRotation = value; }
        }

        public abstract Hitbox[] HitboxesArray { get; }
        public abstract int HitboxesCount { get; }

        public virtual void UpdateHitboxes()
        {
            HitboxesCalculated = true;
        }

        /// <summary>Pulls a Weighted object by the PhysicsManager's gravity (up to its terminal velocity), then moves it by its Acceleration.</summary>
        public virtual void UpdatePhysics(float elapsedSeconds)
        {
            if (Weighted && PhysicsManager != null)
            {
                Acceleration += PhysicsManager.Gravity * elapsedSeconds;
                AccelerationY = MathHelper.Min(AccelerationY, PhysicsManager.TerminalVelocity);
            }
            if (m_acceleration != Vector2.Zero)
            {
                Position += m_acceleration * elapsedSeconds;
            }
        }

        /// <summary>Called when thisBox of this object meets otherBox of otherObj; mtd moves this object out of the other.</summary>
        public abstract void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox);

        public abstract CDGRect Bounds { get; }
        public abstract CDGRect AbsBounds { get; }

        #endregion

        #region Draw, state, clones, dispose

        public abstract void Draw(Camera2D camera, float elapsedSeconds);

        public virtual void ToGameObjState(ref GameObjState state)
        {
            state = new GameObjState();
            state.guid = (int)GUID;
            state.type = m_objType;
            state.x = X;
            state.y = Y;
            state.rotation = Rotation;
            state.flip = (int)Flip;
            state.orientation = Orientation;
        }

        public abstract GameObj CreateClone();

        /// <summary>Gives obj (a new object of this class) this object's settings.</summary>
        public virtual void PopulateClone(object obj)
        {
            GameObj clone = (GameObj)obj;
            clone.Name = Name;
            clone.Tag = Tag;
            clone.m_objType = m_objType;
            clone.Position = Position;
            clone.Anchor = Anchor;
            clone.Scale = Scale;
            clone.Rotation = Rotation;
            clone.Flip = Flip;
            clone.Layer = Layer;
            clone.Opacity = Opacity;
            clone.TextureColor = TextureColor;
            clone.Active = Active;
            clone.Visible = Visible;
            clone.forceDraw = m_forceDraw;
            clone.forceWholeMovements = m_forceWholeMovements;
            clone.overrideForceWholeMovements = overrideForceWholeMovements;
            clone.Heading = Heading;
            clone.Orientation = Orientation;
            clone.TurnSpeed = TurnSpeed;
            clone.Weighted = Weighted;
            clone.Collidable = Collidable;
            clone.rigidBody = rigidBody;
            clone.terrainCollidable = terrainCollidable;
            clone.weaponCollidable = weaponCollidable;
            clone.CollisionID = CollisionID;
            clone.DisableHitboxRotation = m_disableHitboxRotation;
        }

        public bool IsDisposed { get { return m_isDisposed; } }

        public virtual void Dispose()
        {
            if (!IsDisposed)
            {
                // Node and PhysicsManager stay: the game disposes enemies before it clears the physics manager of them.
                Parent = null;
                m_isDisposed = true;
            }
        }

        #endregion
    }
}
