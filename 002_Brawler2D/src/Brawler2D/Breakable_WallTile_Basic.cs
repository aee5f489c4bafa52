/*
 * Blocking wall tile prop built on BreakableEnemyObj: not jumpable, collision ID 3, no gold, a
 * random start frame, and its own copy of the break sequence. The other wall tile classes derive
 * from it and mostly swap type, sprite or tint.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Breakable_WallTile_Basic : BreakableEnemyObj
    {
        public Breakable_WallTile_Basic(GameController game)
            : base(game, "WallTile_Container")
        {
            this.Name = "WallTile_Basic";
            m_objType = (int)EnemyType.Breakable_WallTile_Basic;
            this.dropsGold = false;

            this.jumpable = false;
            this.CollisionID = 3;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 30;
            collisionEllipseWidth = 30;

            shadowYOffset = 0;

            this.AnimationSpeed = 0.2f; 
            hasShadow = false;

            // Start frame is drawn between 1 and TotalFrames, so tiles of one type can show
            // different frames.
            this.GoToFrame(cs.Blit.RNG.get(512).RandomInt(1, this.TotalFrames));
        }

        protected override void InitializeLogic()
        {
            // Same serial break sequence as the base: dying state, zero speed, shatter, KillEnemy,
            // then DropItems.
            LogicSet breakLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(breakLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "RunShatterAnimation"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this.Game.EnemyManager, "KillEnemy", this), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DropItems", false), SequenceType.Serial);
            LogicSet.End();

            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(breakLS);
        }
    }
}
