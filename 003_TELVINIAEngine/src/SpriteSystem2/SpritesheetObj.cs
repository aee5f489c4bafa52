using Microsoft.Xna.Framework.Graphics;

namespace SpriteSystem2
{
    /// <summary>
    /// A sprite of a loaded spritesheet: its frames, the key frames of its tween and the sheet's texture.
    /// </summary>
    public class SpritesheetObj
    {
        private string m_spriteName;
        private string m_spritesheetPath;
        private Texture2D m_ssTexture;
        private SpriteData[] m_spriteDataArray;
        private TweenData[] m_tweenDataArray;

        public SpritesheetObj(string spriteName, string spritesheetPath, Texture2D ssTexture, SpriteData[] spriteDataArray, TweenData[] tweenDataArray)
        {
            m_spriteName = spriteName;
            m_spritesheetPath = spritesheetPath;
            m_ssTexture = ssTexture;
            m_spriteDataArray = spriteDataArray;
            m_tweenDataArray = tweenDataArray;
        }

        public string SpriteName { get { return m_spriteName; } }
        public string SpritesheetPath { get { return m_spritesheetPath; } }
        public Texture2D SSTexture { get { return m_ssTexture; } }
        public SpriteData[] spriteDataArray { get { return m_spriteDataArray; } }

        // Copies, since a SpriteObj clears its arrays when it changes sprite.
        public SpriteData[] GetSpriteDataArray()
        {
            return (SpriteData[])m_spriteDataArray.Clone();
        }

        public TweenData[] GetTweenDataArray()
        {
            return (TweenData[])m_tweenDataArray.Clone();
        }
    }
}
