/*
 * A shield knight variant that reuses the basic knight's logic and spawn behavior unchanged. It
 * only swaps the name, type id and sprite and retunes its data.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;
using FMOD;

namespace Brawler2D
{
    public class Enemy_ShieldKnight_Advanced : Enemy_ShieldKnight_Basic
    {
        public Enemy_ShieldKnight_Advanced(GameController game) : base(game)
        {
            Name = "ShieldKnight_Advanced";
            m_objType = (int)EnemyType.Enemy_ShieldKnight_Advanced;
            ChangeSprite("Enemy_ShieldKnight_Advanced");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            // These values override the base dash run speed, attack speed, attack distance and
            // tell delay.
            m_dashRunSpeed = 325;
            m_dashAttackSpeed = 350;
            m_dashAttackDistance = 250;
            m_dashTellDelay = 3.5f;

            // The timer is hidden, haste and enrage are applied, and invulnerability is not.
            m_displayTimer = false;
            m_applyHaste = true;
            m_applyInvuln = false;
            m_applyEnrage = true;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
        }


    }
}
