/*
 * Builds the Fighter's large HUD panel, which adds no drawing of its own and only picks its
 * special bar sprite out of the container's children before running the shared loading.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using CDGCore;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using SpriteSystem2;

namespace Brawler2D
{
    class Fighter_LargeUIObj : LargeUIObj
    {
        private SpriteObj m_rageBar;

        public Fighter_LargeUIObj(PlayerClassObj playerClass)
            : base(playerClass, "Fighter")
        {

        }

        public override IEnumerable<object> LoadContent()
        {
            // Every child is cast to SpriteObj and matched by sprite name; the base loading then
            // scans the same children again for its own bars.
            for (int i = 0; i < this.NumChildren; ++i)
            {
                SpriteObj gameObj = this.GetChildAt(i) as SpriteObj;

                switch (gameObj.spriteName)
                {
                    case "LargeUI_FighterSpecialBar_Sprite":
                        m_rageBar = gameObj;
                        break;
                }

            }

            foreach (Object obj in base.LoadContent())
            {
                yield return null;
            }
        }
    }
}
