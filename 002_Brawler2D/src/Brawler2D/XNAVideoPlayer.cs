using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>The XNA backend, which played a video from the content: here a blank video (see VideoPlayer).</summary>
    public class XNAVideoPlayer : VideoPlayer
    {
        public XNAVideoPlayer(string videoName, ContentManager content)
            : base(((IGraphicsDeviceService)content.ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice)
        {
        }
    }
}
