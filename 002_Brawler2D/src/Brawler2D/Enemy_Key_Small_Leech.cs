/*
 * Declares four small Key enemies that each derive from Enemy_Key_Small_Hoplite and differ mainly
 * in what they summon. Each constructor sets a name and type id and marks the enemy as not a boss.
 * Each SetSummonListData override replaces the summon list with a basic and an advanced variant of
 * one enemy family. InitializeData and InitializeLogic only defer to the base, except for the
 * Minitaur, which raises its squad summon amount and changes its summon value cap and move
 * cooldown.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using SpriteSystem2;
using InputSystem2;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_Key_Small_Leech : Enemy_Key_Small_Hoplite
    {
        public Enemy_Key_Small_Leech(GameController game)
            : base(game)
        {
            Name = "Key_Small_Leech";
            m_objType = (int)EnemyType.Enemy_Key_Small_Leech;
            // No sprite change is made here, so the sprite comes from the base constructor.
            isBoss = false;
        }

        public override void SetSummonListData()
        {
            // Without a base call, only SUMMON_LIST is assigned; distances, SUMMON_LIST2 and the
            // other summon fields keep whatever other code gave them.
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Leech_Basic, EnemyType.Enemy_Leech_Advanced};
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

    public class Enemy_Key_Small_Minitaur : Enemy_Key_Small_Hoplite
    {
        public Enemy_Key_Small_Minitaur(GameController game)
            : base(game)
        {
            Name = "Key_Small_Minitaur";
            m_objType = (int)EnemyType.Enemy_Key_Small_Minitaur;
            isBoss = false;
        }

        public override void SetSummonListData()
        {
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Minitaur_Basic, EnemyType.Enemy_Minitaur_Advanced };
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Assigned after base.InitializeData, so these values override the Hoplite values for
            // this enemy only.
            SQUAD_SUMMONAMT = 2;
            m_maxEnemySummonValue = 3;
            m_summonMoveCD = 32;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }
    }

    public class Enemy_Key_Small_Sparker : Enemy_Key_Small_Hoplite
    {
        public Enemy_Key_Small_Sparker(GameController game)
            : base(game)
        {
            Name = "Key_Small_Sparker";
            m_objType = (int)EnemyType.Enemy_Key_Small_Sparker;
            // isBoss is assigned after the base constructor, so these small variants are
            // non-bosses whatever the Hoplite base sets.
            isBoss = false;
        }

        public override void SetSummonListData()
        {
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Sparker_Basic, EnemyType.Enemy_Sparker_Advanced};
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

    public class Enemy_Key_Small_Artillerist : Enemy_Key_Small_Hoplite
    {
        public Enemy_Key_Small_Artillerist(GameController game)
            : base(game)
        {
            Name = "Key_Small_Artillerist";
            m_objType = (int)EnemyType.Enemy_Key_Small_Artillerist;
            isBoss = false;
        }

        public override void SetSummonListData()
        {
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Artillerist_Basic, EnemyType.Enemy_Artillerist_Advanced};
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
