using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CDGCore;
using InputSystem2;
using SpriteSystem2;

namespace JalmeVik
{
    /// <summary>
    /// The debug display: measures the frames per second and, as its cvars say, draws them in the corner and draws the
    /// physics manager's hitboxes (the bounding boxes with the quadtree's nodes).
    /// </summary>
    public class DebugManager : IDisposableObj
    {
        #region Private Attributes

        private PhysicsManager m_physicsManager;
        private GraphicsDevice m_graphicsDevice;
        private string m_fontName;
        private SpriteFont m_font;
        private Texture2D m_pixel;

        private int m_fps;
        private int m_frameCount;
        private float m_frameSeconds;

        private bool m_isDisposed;

        #endregion

        public DebugManager(InputManager inputManager, PhysicsManager physicsManager, GraphicsDevice graphicsDevice, string fontName)
        {
            m_physicsManager = physicsManager;
            m_graphicsDevice = graphicsDevice;
            m_fontName = fontName;
        }

        /// <summary>The frames counted over the last second of real time.</summary>
        public int fps { get { return m_fps; } }

        public bool IsDisposed { get { return m_isDisposed; } }

        /// <summary>Takes the font, which must be loaded into the SpriteLibrary first.</summary>
        public void LoadContent()
        {
            m_font = SpriteLibrary.GetSpriteFont(m_fontName);
            m_pixel = new Texture2D(m_graphicsDevice, 1, 1);
            m_pixel.SetData(new[] { Color.White });
        }

        public virtual void Initialize()
        {
            CVarSystem.GetCVar("display_fps", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Toggles display of the frames per second.");
            CVarSystem.GetCVar("display_terrain_boxes", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Toggles display of terrain hitboxes.");
            CVarSystem.GetCVar("display_weapon_boxes", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Toggles display of weapon hitboxes.");
            CVarSystem.GetCVar("display_body_boxes", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Toggles display of body hitboxes.");
            CVarSystem.GetCVar("display_bounding_boxes", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Toggles display of bounding boxes and quadtree nodes.");
        }

        /// <summary>Counts the frame; elapsedSeconds is scaled by the game speed, so the time is the GameTime's.</summary>
        public virtual void Update(float elapsedSeconds, GameTime gameTime)
        {
            m_frameCount++;
            m_frameSeconds += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (m_frameSeconds >= 1f)
            {
                m_fps = (int)Math.Round(m_frameCount / m_frameSeconds);
                m_frameCount = 0;
                m_frameSeconds = 0;
            }
        }

        public virtual void Draw(Camera2D camera, float elapsedSeconds)
        {
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, camera.TransformMatrix);
            if (CVarSystem.GetCVarBool("display_terrain_boxes"))
                m_physicsManager.DrawHitbox(camera, m_pixel, HitboxType.Terrain);
            if (CVarSystem.GetCVarBool("display_weapon_boxes"))
                m_physicsManager.DrawHitbox(camera, m_pixel, HitboxType.Weapon);
            if (CVarSystem.GetCVarBool("display_body_boxes"))
                m_physicsManager.DrawHitbox(camera, m_pixel, HitboxType.Body);
            if (CVarSystem.GetCVarBool("display_bounding_boxes"))
            {
                m_physicsManager.DrawQuadTree(camera, m_pixel, Color.Yellow * 0.1f);
                m_physicsManager.DrawHitbox(camera, m_pixel, HitboxType.Bounds);
            }
            camera.End();

            if (CVarSystem.GetCVarBool("display_fps"))
            {
                camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
                camera.DrawString(m_font, "FPS: " + m_fps, new Vector2(6, 6), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                camera.DrawString(m_font, "FPS: " + m_fps, new Vector2(5, 5), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                camera.End();
            }
        }

        public virtual void Dispose()
        {
            if (!IsDisposed)
            {
                if (m_pixel != null)
                    m_pixel.Dispose();
                m_pixel = null;
                m_font = null;
                m_physicsManager = null;
                m_graphicsDevice = null;
                m_isDisposed = true;
            }
        }
    }
}
