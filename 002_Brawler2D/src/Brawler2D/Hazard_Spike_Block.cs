/*
 * Invisible spike block built on the enemy type: targetable and solid, but not counted as a kill
 * or toward spawn limits, with no gold, health bar or shadow. Its Update and CollisionResponse are
 * empty, so it has no behavior of its own each frame or on contact.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using SpriteSystem2;

namespace Brawler2D
{
    public class Hazard_Spike_Block : EnemyObj, IHazardObj, IDamageObj
    {
        private bool m_canPassThrough;

        public bool canPassThrough
        {
            get { return m_canPassThrough; }
            set { m_canPassThrough = value; }
        }


        public Hazard_Spike_Block(GameController game )
            : base(game, "Enemy_BlockSpike_Character")
        {
            Name = "Hazard_Spike_Block";
            m_objType = (int)EnemyType.Hazard_Spike_Block;
            killCountable = false;
            isNotEnemy = true;
            collidesWithCharacterTerrainBox = true;
            lockLayer = true;
            isTargetable = true;
            // Solid, unlike the acid and floor spike hazards.
            canPassThrough = false;
            showHealthBar = false;
            Layer = 0;
            rigidBody = true;
            spawnLimitCountable = false;
            // Fully transparent, so the block is present but not seen.
            Opacity = 0;
            dropsGold = false;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            collisionEllipseWidth = 0;
            hasShadow = false;
            
        }

        /// <summary>
        /// The empty override means the base enemy update never runs for this block.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
           
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
          
        }
    }
}
