/*
 * A dud form of the expert chest. It loads the expert chest sprite sheet, switches to that art,
 * uses a 100-wide shadow and collision ellipse, and receives the BossDud tier and dud sound in the
 * reward code.
 */
using JalmeVik;
using Tweener;

namespace Brawler2D
{
    public class Chest_ExpertDud : Chest_Basic
    {
        //This object is the Expert Dud Chest
        public Chest_ExpertDud(GameController game)
            : base(game)
        {
            Name = "Chest_ExpertDud"; m_objType = 122;
            // The empty loop only enumerates the returned sequence, and this happens before
            // ChangeSprite switches to the expert art.
            foreach (object obj in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Chest_Expert))
            {
            }
            ChangeSprite("Chest_Expert_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData(); //NOTE: ALWAYS call the base's last code.
            shadowWidth = 100;
            collisionEllipseWidth = 100;
            shadowYOffset = 15;
            shadowXOffset = 3;

            AnimationSpeed = 0.05f;

            StopAnimation();
        }
    }
}
