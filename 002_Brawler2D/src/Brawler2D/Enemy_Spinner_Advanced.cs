/*
 * A spinner enemy variant that keeps the basic spinner's setup and then replaces a few of its spin
 * settings.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Enemy_Spinner_Advanced : Enemy_Spinner_Basic
    {
        public Enemy_Spinner_Advanced(GameController game)
            : base(game)
        {
            Name = "Spinner_Advanced";
            m_objType = 44;
            ChangeSprite("Enemy_Spinner_Advanced");
        }


        protected override void InitializeData()
        {
            // The base values are set first so that the assignments below take precedence over
            // anything the base writes to these fields.
            base.InitializeData();

            m_spinDuration = 3.5f;
            m_spinMoveSpeed = 350;
            m_spinTurnSpeed = 0;
            m_bouncesOffWalls = true;
        }
        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }
        
    }
}
