/*
 * Acid hazard built on the enemy type but set up not to count as a kill or toward spawn limits,
 * and never to be targeted, stunned, drop gold, show a health bar or cast a shadow; it is
 * stretched to double width. If lifeSpan is set above zero, Update counts it down and asks the
 * enemy manager to kill the hazard when it runs out; Reset restarts the count. Update and
 * CollisionResponse replace the base behavior entirely.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using SpriteSystem2;

namespace Brawler2D
{
    public class Hazard_Acid : EnemyObj, IHazardObj, IDamageObj
    {
        private bool m_canPassThrough;

        private float m_lifeSpan;
        private float m_lifeSpanCounter;

        public float lifeSpan
        {
            get { return m_lifeSpan; }
            // Setting the lifespan also restarts the countdown.
            set { m_lifeSpan = value; m_lifeSpanCounter = value; }
        }

        public bool canPassThrough
        {
            get { return m_canPassThrough; }
            set { m_canPassThrough = value; }
        }

        public Hazard_Acid(GameController game)
            : base(game, "Enemy_Acid_Character")
        {
            Name = "Hazard_Acid";
            m_objType = (int)EnemyType.Hazard_Acid;
            killCountable = false;
            isNotEnemy = true;
            collidesWithCharacterTerrainBox = true;
            lockLayer = true;
            isTargetable = false;
            canPassThrough = true;
            canStun = false;
            showHealthBar = false;
            rigidBody = true;
            spawnLimitCountable = false;
            dropsGold = false;
            Layer = 0;
        }


        protected override void InitializeData()
        {
            base.InitializeData();
            collisionEllipseWidth = 0;
            hasShadow = false;
            ScaleY = 1;
            // Doubles the width and keeps the height.
            ScaleX = 2;
        }

        public override void Update(float elapsedSeconds)
        {
            // A lifespan of zero or less never expires. The counter is only decremented while
            // positive, so KillEnemy is called once: with lifeSpan 3 it fires on the first frame
            // after 3 seconds have built up.
            if (m_lifeSpanCounter > 0)
            {
                m_lifeSpanCounter -= elapsedSeconds;
                if (m_lifeSpanCounter <= 0)
                {
                    Game.EnemyManager.KillEnemy(this);
                }
            }
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {

        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            // The countdown is restored before the base reset runs.
            m_lifeSpanCounter = lifeSpan;
            base.Reset(resetDeathState, stopAllTweens);
        }
    }
}
