using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>The DirectShow backend, which played a .wmv file from disk: here a blank video (see VideoPlayer).</summary>
    public class DSVideoPlayer : VideoPlayer
    {
        public DSVideoPlayer(string fileName, GraphicsDevice graphicsDevice) : base(graphicsDevice)
        {
        }
    }
}
