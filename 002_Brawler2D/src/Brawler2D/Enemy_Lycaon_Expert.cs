/*
 * Builds a tougher Lycaon enemy on the basic Lycaon. It raises lunge count and speed, resizes the
 * shadow and collision ellipse, and on spawn adds a player-scaled rainbow shield and a random
 * commander effect.
 */
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_Lycaon_Expert : Enemy_Lycaon_Basic
    {
        public Enemy_Lycaon_Expert(GameController game)
            : base(game) 
        {
            Name = "Lycaon_Expert";
            m_objType = (int)EnemyType.Enemy_Lycaon_Expert;

            m_lungeAmount = 3;
            m_lungeSpeed = 500f;

            ChangeSprite("Enemy_Lycaon_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            //Sprite controls
            shadowWidth = 66f;
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 32f;
            shadowXOffset = -5f;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            int numActivePlayers = Game.PlayerManager.numActivePlayers;
            // The shield table is indexed by player count minus one, so two players read entry 1.
            // With zero players the index would be -1, so the shield is skipped.
            if (numActivePlayers > 0) { ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numActivePlayers - 1], true); }
            ApplyRandomCommanderEffect();
        }
    }
}
