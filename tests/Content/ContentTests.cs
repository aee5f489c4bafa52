using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Tests.Content
{
    // The blank placeholders that 002_Brawler2D/Content.targets makes from Content/Placeholders.txt, loaded from the
    // Content folder of the tests' own output, as the game loads them.
    public class ContentTests : IDisposable
    {
        private Game m_game = new Game();
        private ContentManager m_content;
        private GraphicsDeviceManager m_graphics;

        public ContentTests()
        {
            m_graphics = new GraphicsDeviceManager(m_game);
            ((IGraphicsDeviceManager)m_graphics).CreateDevice();
            m_content = new ContentManager(m_game.Services, "Content");
        }

        public void Dispose()
        {
            m_content.Dispose();
            m_graphics.Dispose(); // the device before the Game, whose Dispose leaves it (and its GL context) alive
            m_game.Dispose();
        }

        [Fact]
        public void Font_MeasuresEightPixelsACharacter_UnlistedOnesAsItsDefault()
        {
            SpriteFont font = m_content.Load<SpriteFont>("Fonts//DebugFont");
            Assert.Equal(new Vector2(24, 16), font.MeasureString("a~ "));
            Assert.Equal(32, font.MeasureString("Zoë!").X);
        }

        [Fact]
        public void TextureAndPng_AreOneClearPixel()
        {
            string png = Path.Combine(AppContext.BaseDirectory, "Content/Art/Input/InputIcons_Keyboard_Spritesheet.png");
            foreach (Texture2D texture in new[] { m_content.Load<Texture2D>("Art//Misc//Radius"), Texture2D.FromFile(m_game.GraphicsDevice, png) })
            {
                Color[] pixel = new Color[1];
                texture.GetData(pixel);
                Assert.Equal((1, 1, Color.Transparent), (texture.Width, texture.Height, pixel[0]));
            }
        }

        [Fact]
        public void Effects_TakeTheirParameters_AndDrawTheTextureTimesTheSpriteColour()
        {
            Effect blur = m_content.Load<Effect>("Shaders//GaussianBlur");
            blur.Parameters["offsets"].SetValue(new Vector2[15]);
            blur.Parameters["weights"].SetValue(new float[15]);
            Effect effect = m_content.Load<Effect>("Shaders//GlobalShader");
            effect.Parameters["colourFill"].SetValue(Color.Red.ToVector4());
            effect.Parameters["waveOffset"].SetValue(new Vector3(1, 2, 3));
            effect.Parameters["elapsedTime"].SetValue(0.5f);
            effect.Parameters["enable_heat_wave"].SetValue(true);
            Assert.Equal(new Vector3(1, 2, 3), effect.Parameters["waveOffset"].GetValueVector3());

            GraphicsDevice device = m_game.GraphicsDevice;
            Texture2D texture = new Texture2D(device, 1, 1);
            texture.SetData(new[] { new Color(255, 102, 0, 255) });
            RenderTarget2D target = new RenderTarget2D(device, 1, 1);
            device.SetRenderTarget(target);
            SpriteBatch batch = new SpriteBatch(device);
            batch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.PointClamp, null, null, effect);
            batch.Draw(texture, Vector2.Zero, new Color(51, 255, 255, 255));
            batch.End();
            device.SetRenderTarget(null);
            Color[] pixel = new Color[1];
            target.GetData(pixel);
            Assert.Equal(new Color(51, 102, 0, 255), pixel[0]);
        }
    }
}
