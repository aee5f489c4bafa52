/*
 * Builds a larger, hittable landmine variant. It swaps in its own sprite and widens the trigger
 * ellipse before the base setup runs. Hits and collisions reach the base handling, and Explode is
 * replaced by a blast without forced knockdown, debris, screen shake or sound.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;
using SpriteSystem2;

namespace Brawler2D
{
    public class Enemy_Landmine_Minotaur : Enemy_Landmine_Basic
    {
        public Enemy_Landmine_Minotaur(GameController game) : base(game)
        {
            Name = "Landmine_Basic";
            m_objType = (int)EnemyType.Enemy_Landmine_Minotaur;
            
            jumpable = true;
            killCountable = false;
            isNotEnemy = true;
            ChangeSprite("Projectile_MinotaurMine_Container");
            m_hittable = true;
        }

        

        protected override void InitializeData()
        {
            // Set before base.InitializeData, so the ellipse and radius sprite are built from a
            // radius of 200, which gives a radiusY of about 75.5.
            m_triggerEllipseWidth = 200f;
            base.InitializeData();
            shadowWidth = 60;
            collisionEllipseWidth = 0;
            shadowYOffset = 10f;
            killCountable = false;
            isTargetable = true;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        /// <summary>
        /// Unlike the base, the blast does not force a knockdown and is offset only 10 on Y from
        /// the mine. The mine still kills itself straight afterwards.
        /// </summary>
        public override void Explode()
        {

            ProjectileData data = new ProjectileData();
            data.SpriteName = "Projectile_Grenade_Explosion";
            data.canStun = true;
            data.Scale = new Vector2(m_mineExplosionSize, m_mineExplosionSize);
            data.Damage = damage;
            data.checkForSameTypes = true;
            data.destroyOnAnimationEnd = true;

            ProjectileObj proj = Game.ProjectileManager.FireProjectile(data, this);
            proj.collidesWithCharacterTerrainBox = true;
            proj.AnimationSpeed = 1f / 26;

            proj.Position = Position + new Vector2(0, 10);

            Game.EnemyManager.KillEnemy(this);
        }
    }
}
