using System; // Necessary for math stuff
using System.Collections.Generic; // Needs to be called in order to use Lists
using System.Linq; // Lets me use .ToArray
using Microsoft.Xna.Framework; // Contains Vector2
using JalmeVik; // For all of our engine's things

namespace Brawler2D
{
    public class Enemy_TimeBomb_Advanced : Enemy_TimeBomb_Basic
    {
        public Enemy_TimeBomb_Advanced(GameController game)
            : base(game)
        {
            Name = "TimeBomb_Advanced";
            m_objType = (int)EnemyType.Enemy_TimeBomb_Advanced;
            ChangeSprite("Enemy_TimeBomb_Advanced");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            m_hitSpeed = 400;
            m_speedReduc = 0;
            m_moveOnSpawn = true;
            m_invulnDuration = 3;
            m_explosionDuration = 10;
        }
    }
}
