/*
 * A non-boss enemy that takes all behaviour from Enemy_Key_Small_Hoplite and changes only its
 * name, type id and summon list, which holds Grenadier types.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_Key_Small_Grenadier : Enemy_Key_Small_Hoplite
    {
        public Enemy_Key_Small_Grenadier(GameController game)
            : base(game)
        {
            Name = "Key_Small_Grenadier";
            m_objType = (int)EnemyType.Enemy_Key_Small_Grenadier;
            isBoss = false;
        }

        public override void SetSummonListData()
        {
            // Each call assigns a new list, so afterwards SUMMON_LIST holds exactly these two
            // types: Basic first, then Advanced.
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Grenadier_Basic, EnemyType.Enemy_Grenadier_Advanced };
        }

        protected override void InitializeData()
        {
            base.InitializeData();

        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

        }
    }
}
