/*
 * Abstract base for panels shown inside a MenuSubscreen. It forwards every position and bounds
 * query to the parent subscreen and reports no hitboxes, no collision response, no drawing and no
 * clone. Subclasses supply content loading, enter and exit transitions and input handling.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using SpriteSystem2;

namespace Brawler2D
{
    //This is the parent class for all of the classes that present themselves
    //in the pause screen or inventory
    abstract class MenuObj : GameObj
    {
        private MenuSubscreen m_parentSubscreen;
        private MenuType m_menuType;
        public MenuType menuType { get { return m_menuType;} set { m_menuType = value; }}

        public MenuSubscreen parentMenu { get { return m_parentSubscreen; } }

        abstract public IEnumerable<Object> LoadContent();

        /// <summary>
        /// Protected so subclasses can set it; other code can only read it through transitioning.
        /// </summary>
        protected bool m_transitioning = false;
        public bool transitioning { get { return m_transitioning; } }
        

        /// <summary>
        /// Bounds come from the parent, so a menu object never has geometry of its own.
        /// </summary>
        public override CDGRect Bounds { get { return parentMenu.Bounds; } }
        public override CDGRect AbsBounds { get { return parentMenu.AbsBounds; } }

        /// <summary>
        /// Setting the position moves the parent subscreen itself, so every menu object sharing
        /// that parent moves with it.
        /// </summary>
        public override Vector2 Position
        {
            get { return parentMenu.Position; }
            set { parentMenu.Position = value; }
        }

        public override float X
        {
            get { return parentMenu.X; }
            set { parentMenu.X = value; }
        }

        public override float Y
        {
            get { return parentMenu.Y; }
            set { parentMenu.Y = value; }
        }

        /// <summary>
        /// The parent must be non-null, because the position and bounds members dereference it
        /// without a check.
        /// </summary>
        public MenuObj(MenuSubscreen parentSubscreen)
        {
            m_parentSubscreen = parentSubscreen;
        }

        abstract public void OnEnterTransition();
        abstract public void OnExitTransition();

        public virtual void OnEnter() { }
        public virtual void OnExit() { }

        public virtual void Update(float elapsedSeconds)
        {

        }

        abstract public void HandleInput();

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
        }

        public virtual void RefreshTextObjs()
        {

        }

        /// <summary>
        /// Returns null alongside a count of zero, so callers should check HitboxesCount before
        /// using the array.
        /// </summary>
        public override Hitbox[] HitboxesArray
        {
            get
            {
                return null;
            }
        }

        public override int HitboxesCount
        {
            get
            {
                return 0;
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
        }

        public override GameObj CreateClone()
        {
            return null;
        }

        public virtual void CancelOnline()
        {

        }
    }
}
