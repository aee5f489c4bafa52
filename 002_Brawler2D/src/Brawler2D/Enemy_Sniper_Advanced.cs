/*
 * The advanced Sniper differs from the basic one by drawing two red reticles and by overriding its
 * attack start delay, reticle shrink speed and chase speed once the base data is loaded.
 */
namespace Brawler2D
{
    using JalmeVik;

    public class Enemy_Sniper_Advanced : Enemy_Sniper_Basic
    {
        public Enemy_Sniper_Advanced(GameController game)
            : base(game)
        {
            Name = "Sniper_Advanced";

            m_objType = 36;

            m_reticleNumber = 2;
            m_reticleColour = Microsoft.Xna.Framework.Color.Red;
            ChangeSprite("Enemy_Sniper_Advanced");
        }
        protected override void InitializeData()
        {
            base.InitializeData();
            m_attackStartDelay = 0.65f;
            m_reticleShrinkSpeed = 0.45f;
            m_recticleChaseSpeed = 0f;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }
    }
}
