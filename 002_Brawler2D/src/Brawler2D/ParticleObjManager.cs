/*
 * Keeps a reusable pool of particle objects so effects don't create new ones each time. The
 * constructor fills the pool with poolSize blank particles. GetParticle checks one out, resets its
 * look, gives it a sprite and makes it visible. DestroyParticle checks it back in. Draw renders
 * only the checked-out particles. Dispose releases the pool.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;

namespace Brawler2D
{
    class ParticleObjManager : IDisposableObj
    {
        private CDGPool<ParticleObj> m_particlePool;
        /// <summary>
        /// Holds the starting count only; growth in GetParticle doesn't update it, so poolSize can
        /// be lower than the real number of pooled particles.
        /// </summary>
        private int m_poolSize;
        private GameController m_game;
        private bool m_isDisposed;

        public int poolSize
        {
            get { return m_poolSize; }
        }

        public bool IsDisposed
        {
            get { return m_isDisposed; }
        }


        public ParticleObjManager(GameController game, int poolSize)
        {
            m_poolSize = poolSize;
            m_particlePool = new CDGPool<ParticleObj>();
            m_game = game;
            Initialize();
        }

        private void Initialize()
        {
            for (int i = 0; i < m_poolSize; i++)
            {
                AddParticleToPool();
            }
        }

        private void AddParticleToPool()
        {
            ParticleObj obj = new ParticleObj("", 1);
            m_particlePool.AddToPool(obj);
        }

        public ParticleObj GetParticle(string spriteName, int frameIndex)
        {
            ParticleObj particle;
            particle = m_particlePool.CheckOutReturnNull();
            // When every pooled particle is already checked out, one new blank particle is added
            // and checked out at once, so the pool grows by one per overflow and a particle is
            // always returned.
            if (particle == null)
            {
                AddParticleToPool();
                particle = m_particlePool.CheckOut();
            }
            // Clears scale, tint, flip and the other values left from the particle's previous use;
            // visible is set back to true after the sprite change.
            ResetParticle(particle);
            particle.ChangeSprite(spriteName, frameIndex);
            particle.visible = true;
            return particle;
        }

        public void DestroyParticle(ParticleObj particle)
        {
            m_particlePool.CheckIn(particle);
        }

        public void ResetParticle(ParticleObj particle)
        {
            particle.scale = Vector2.One;
            particle.rotation = 0;
            particle.tint = Color.White;
            particle.forceDraw = false;
            particle.visible = false;
            particle.opacity = 1;
            particle.flip = SpriteEffects.None;
        }



        public void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Particles returned through DestroyParticle are not in the active list, so they stay
            // undrawn until checked out again.
            foreach (ParticleObj particle in m_particlePool.ActiveObjList)
            {
                particle.Draw(camera, elapsedSeconds);
            }
        }

        public void Dispose()
        {
            // The flag makes repeated calls do nothing after the first.
            if (IsDisposed == false)
            {
                m_isDisposed = true;

                m_particlePool.Dispose();
                m_particlePool = null;
                m_game = null;
            }

        }

    }

    
}
