/*
 * Fills the view with black while the lobby is hidden, then after half a second calls
 * DisplayScreen on Net.sm to open the loadout screen for the host controller.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;


namespace Brawler2D
{
    /// <summary>
    /// Black hand-off screen that opens the loadout screen.
    /// </summary>
    class BootstrapLoadoutScreen : BrawlerScreen
    {
        
        public BootstrapLoadoutScreen(GameController game) :
            base(game)
        {
            m_screenType = ScreenType.BootstrapLoadoutScreen;
            hasGlobalFade = true;
            m_defaultSongType = SongType.None;
            UpdateIfCovered = false; //if this is true the screen create a crossfade between itself and the next screen
        }

        public override IEnumerable<object> LoadContent()
        {
            // Yields once because there is nothing to load.
            yield return null;
        }

        public override void OnEnter()
        {
            BlitNet.Lobby.Hide(false);

            // Calls DisplayScreen by name through the tweener after 0.5 seconds, passing the
            // loadout type and host controller index.
            Tweener.Tween.RunFunction(0.5f, Net.sm, "DisplayScreen", ScreenType.Loadout, hostControllerIndex);

            base.OnEnter();
        }

        public override void Update(float elapsedSeconds)
        {
            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
            // Draws the generic texture tinted black over a fixed 960 by 540 rectangle.
            Camera.Draw(GameController.GenericTexture, new Microsoft.Xna.Framework.Rectangle(0, 0, 960, 540), Microsoft.Xna.Framework.Color.Black);
            Camera.End();

            base.Draw(elapsedSeconds);
        }

        public override void Dispose()
        {
            // Only the first Dispose call reaches the base.
            if (!IsDisposed)
            {
                base.Dispose();
            }

        }
    }
}
