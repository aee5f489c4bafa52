/*
 * Defines a Lycaon enemy variant that keeps all of its base class's logic and changes only its
 * identity, its sprite and some swipe and lunge tuning values, which are set after the base data
 * is initialised.
 */
using Microsoft.Xna.Framework;
using 
    JalmeVik;
using Brawler2D;

namespace Brawler2D
{
    public class Enemy_Lycaon_Advanced : Enemy_Lycaon_Basic
    {
        public Enemy_Lycaon_Advanced(GameController game)
            : base(game) 
        {
            Name = "Lycaon_Advanced";
            m_objType = (int)EnemyType.Enemy_Lycaon_Advanced;

            ChangeSprite("Enemy_Lycaon_Advanced");
        }
        protected override void InitializeData()
        {
            // Base defaults load first, so the values assigned below replace them.
            base.InitializeData();

            //Swipe Attack
            m_swipeAttackExitDelay = 1f;

            //Lunge Attack
            m_lungeRetarget = false;
            m_lungeAmount = 3;
            m_lungeSpeed = 425f;
            m_lungeDistance = new Vector2(200f, 200f);

            //Tells
            m_swipeAttackAmount = new Vector3(2f, 2f, 2f);
        }
        protected override void InitializeLogic()
        {
            //Init base logic
            base.InitializeLogic();
        }
    }
}
