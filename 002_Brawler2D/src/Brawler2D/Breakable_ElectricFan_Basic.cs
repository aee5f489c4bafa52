/*
 * Prop that behaves like the campfire, with its own type and no gold; it enumerates the campfire
 * sprite sheet loader to its end before switching to the campfire container sprite.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_ElectricFan_Basic : Breakable_Campfire_Basic
    {
        public Breakable_ElectricFan_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_ElectricFan_Basic;
            dropsGold = false;
            foreach (object obj in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Breakable_Campfire_Basic))
            {
            }
            ChangeSprite("Prop_Campfire_Container");
        }
    }
}
