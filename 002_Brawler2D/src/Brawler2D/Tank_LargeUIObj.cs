using JalmeVik;
using System.Collections.Generic;

namespace Brawler2D
{
    class Tank_LargeUIObj : LargeUIObj
    {
        // Instance Variables
        private SpriteObj m_shieldBar;

        // Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="playerClass">The player class.</param>
        public Tank_LargeUIObj(PlayerClassObj playerClass)
            : base(playerClass, "Tank")
        {

        }

        // Methods
        /// <summary>
        /// Finds the shield bar among the child objects, then loads the base content.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            for (int i = 0; i < this.NumChildren; i++)
			{
                SpriteObj child = (this.GetChildAt(i) as SpriteObj);
                switch (child.spriteName)
                {
                    case "LargeUI_TankSpecialBar_Sprite":
                        m_shieldBar = child;
                        break;

                    default:
                        break;
                }
            }

            foreach (var v in base.LoadContent())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Scales the shield bar to the current shield health percentage.
        /// </summary>
        private void UpdateShieldBar()
        {
            float health = (m_playerClassObj as PlayerClassObj_Tank).shieldCurrentHealth;
            float maxHealth =(m_playerClassObj as PlayerClassObj_Tank).shieldMaxHealth;
            float currentHealthPercentage = health / maxHealth;
            m_shieldBar.ScaleX = currentHealthPercentage;
        }

        /// <summary>
        /// Draws the class.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            UpdateShieldBar();
            base.Draw(camera, elapsedSeconds);
        }
    }
}
