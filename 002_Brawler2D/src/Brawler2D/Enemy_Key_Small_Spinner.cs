/*
 * A small key carrier that inherits the small-key hoplite's behaviour but reports its own name and
 * type. It is marked as not a boss and fills its summon list with spinner types instead.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;
using SpriteSystem2;
using InputSystem2;

namespace Brawler2D
{
    public class Enemy_Key_Small_Spinner : Enemy_Key_Small_Hoplite
    {
        #region Data
        public Enemy_Key_Small_Spinner(GameController game)
            : base(game)
        {
            Name = "Key_Small_Spinner";

            m_objType = (int)EnemyType.Enemy_Key_Small_Spinner;

            isBoss = false;
        }

        /// <summary>
        /// Replaces SUMMON_LIST with a new list on every call, holding the basic and advanced
        /// spinner types.
        /// </summary>
        public override void SetSummonListData()
        {
            SUMMON_LIST = new List<EnemyType>()
            {
                EnemyType.Enemy_Spinner_Basic,
                EnemyType.Enemy_Spinner_Advanced,
            };
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        #endregion

        #region Logic

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        #endregion
    }
}
