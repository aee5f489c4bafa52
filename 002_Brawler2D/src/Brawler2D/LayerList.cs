using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// One draw layer of a BrawlerGameScreen: its objects, how far it scrolls with the camera (parallax), and the
    /// colour overlay and blur it is drawn with.
    /// </summary>
    public class LayerList
    {
        public const int MAX_OBJS = 4096;

        public GameObj[] values = new GameObj[MAX_OBJS];
        public int count;

        public string layerName;
        public int layerID;
        public float parallaxX;
        public float parallaxY;
        public float scrollSpeedX;
        public float scrollSpeedY;
        public bool sortLayer;
        public Color layerOverlay = Color.White;
        public bool applyGaussianBlur;
        public bool addToGameLayer;
        public bool visible = true;

        public bool applyColourOverlay { get { return layerOverlay != Color.White; } }

        /// <summary>
        /// The id that screens look a layer up by: the number its name starts with ("31", "31|Clouds"), the WorldLayer
        /// its name (or first tag) names, or -1.
        /// </summary>
        public static int getLayerID(string layerName)
        {
            int length = 0;
            while (length < layerName.Length && char.IsDigit(layerName[length]))
            {
                length++;
            }
            if (length > 0)
            {
                return int.Parse(layerName.Substring(0, length));
            }
            WorldLayer worldLayer;
            return System.Enum.TryParse(layerName.Split('|')[0], out worldLayer) ? (int)worldLayer : -1;
        }

        /// <summary>A layer with these settings; with copyObjs it holds the same objects, in an array of its own.</summary>
        public LayerList Clone(bool copyObjs)
        {
            LayerList clone = (LayerList)MemberwiseClone();
            clone.values = new GameObj[MAX_OBJS];
            clone.count = 0;
            if (copyObjs)
            {
                System.Array.Copy(values, clone.values, count);
                clone.count = count;
            }
            return clone;
        }
    }
}
