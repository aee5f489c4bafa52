/*
 * A hexxer variant that keeps the basic hexxer's behaviour but sets its own name, type, sprite,
 * burn effect, red spell indicator and cast delays.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
	public class Enemy_Hexxer_Advanced : Enemy_Hexxer_Basic
	{
		public Enemy_Hexxer_Advanced(GameController game) : base(game)
		{
            this.Name = "Hexxer_Advanced";
            this.m_objType = 66;
            this.ChangeSprite("Enemy_Hexxer_Advanced");
        }
        protected override void InitializeData()
		{
			// The base runs first, so the values assigned below replace anything it sets.
			base.InitializeData();
            this.m_statusEffect = StatusEffect.Burn;
            // Four delays that never rise from one entry to the next: 3, 3, 2.5, then 2.
            this.m_castHexDelay = new float[]
            {
                3f,
                3f,
                2.5f,
                2f
            };
            this.m_spellIndicatorColour = Color.Red;
        }
		protected override void InitializeLogic()
		{
			base.InitializeLogic();
		}
	}
}
