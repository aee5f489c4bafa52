/*
 * A hexxer variant with its own name, type and sprite, a wider shadow and collision ellipse, a
 * slow effect, a blue spell indicator and shorter cast delays than the advanced hexxer.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
	public class Enemy_Hexxer_Expert : Enemy_Hexxer_Basic
	{
		public Enemy_Hexxer_Expert(GameController game) : base(game)
		{
            this.Name = "Hexxer_Expert";
            this.m_objType = 67;
            this.ChangeSprite("Enemy_Hexxer_Expert");
        }
        protected override void InitializeData()
		{
			base.InitializeData();
            this.shadowWidth = 55f;
            // The collision ellipse takes the shadow's width, so both are 55.
            this.collisionEllipseWidth = this.shadowWidth;
            this.shadowYOffset = 45f;
            this.shadowXOffset = -5f;
            this.m_statusEffect = StatusEffect.Slow;
            // Each delay sits 0.5 to 1 below the matching advanced entry: 3 becomes 2, and 2
            // becomes 1.5.
            this.m_castHexDelay = new float[]
            {
                2f,
                2f,
                1.75f,
                1.5f
            };
            this.m_spellIndicatorColour = Color.Blue;
        }
        protected override void InitializeLogic()
		{
			base.InitializeLogic();
		}
	}
}
