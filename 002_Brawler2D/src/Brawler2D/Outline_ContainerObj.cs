using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// A container drawn with an outline of outlineColour around it (unless disableOutline): four copies filled with the
    /// colour, moved a little each way, under the container. The camp marks what players can use with it.
    /// </summary>
    public class Outline_ContainerObj : BrawlerContainerObj
    {
        private const float OUTLINE_WIDTH = 2;

        public bool disableOutline { get; set; }
        public Color outlineColour { get; set; }

        public Outline_ContainerObj(string containerName)
            : base(containerName)
        {
            outlineColour = Color.White;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (!disableOutline && Visible)
            {
                ShaderManager shaderManager = GameController.g_game.shaderManager;
                Vector2 storedPosition = Position;

                shaderManager.SetColourFillShaderColour(outlineColour);
                shaderManager.ToggleGlobalShader(ShaderType.ColourFill, true);
                X = storedPosition.X - OUTLINE_WIDTH;
                base.Draw(camera, elapsedSeconds);
                X = storedPosition.X + OUTLINE_WIDTH;
                base.Draw(camera, elapsedSeconds);
                X = storedPosition.X;
                Y = storedPosition.Y - OUTLINE_WIDTH;
                base.Draw(camera, elapsedSeconds);
                Y = storedPosition.Y + OUTLINE_WIDTH;
                base.Draw(camera, elapsedSeconds);
                shaderManager.ToggleGlobalShader(ShaderType.ColourFill, false);
                Position = storedPosition;
            }
            base.Draw(camera, elapsedSeconds);
        }
    }
}
