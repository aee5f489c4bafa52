/*
 * Same pattern as the Grenadier variant: a non-boss Enemy_Key_Small_Hoplite subclass whose name,
 * type id and summon list are set to Lycaon values.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_Key_Small_Lycaon : Enemy_Key_Small_Hoplite
    {
        public Enemy_Key_Small_Lycaon(GameController game)
            : base(game)
        {
            Name = "Key_Small_Lycaon";
            m_objType = (int)EnemyType.Enemy_Key_Small_Lycaon;
            isBoss = false;
        }

        public override void SetSummonListData()
        {
            // Each call replaces SUMMON_LIST with a new two-entry list, Basic before Advanced.
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Lycaon_Basic, EnemyType.Enemy_Lycaon_Advanced };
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
