using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteSystem2
{
    // A spritesheet is a description "<path>.xml" beside its texture, "<path>.xnb" when loaded through a ContentManager
    // (path relative to its root) and "<path>.png" when loaded through a GraphicsDevice. Numbers are read in the culture
    // given to Initialize; a missing number is 0. Paths may use '\\' or '//' and any letter case.
    //
    // <spritesheet>
    //   <sprite name="Hero_Run_Sprite">                        an animation, played by a SpriteObj
    //     <frame x="0" y="0" width="32" height="48" anchorX="16" anchorY="48" label="Start">
    //       <bounds x="-16" y="-48" width="32" height="48" />  optional: the frame's rectangle around its anchor
    //                                                        (grown to hold its hitboxes)
    //       <hitbox type="Body" x="-8" y="-40" width="16" height="40" rotation="0" />
    //     </frame>
    //     <tween index="1" rotation="0" />                     key frames of the sprite's tween
    //   </sprite>
    //   <container name="Hero_Card_Container">                 a group of sprites, built by a ContainerObj
    //     <child sprite="Hero_Run_Sprite" x="10" y="0" />
    //   </container>
    // </spritesheet>
    //
    // Indices that peers send each other: Initialize numbers every sprite and container name of every description
    // under the program's folder in sorted order from 1 (0 is no sprite), so that a name has the same index on every
    // machine whatever each one has loaded.
    public static class SpriteLibrary
    {
        private class LoadedSheet
        {
            public string Name;
            public string SpritesheetPath;
            public ContentManager Content; // null when the library made the texture and disposes it
            public string AssetName;
            public Texture2D Texture;
            public List<string> Names = new List<string>();
        }

        private static CultureInfo m_culture = CultureInfo.InvariantCulture;
        private static Dictionary<string, LoadedSheet> m_sheetDict = new Dictionary<string, LoadedSheet>();
        private static Dictionary<string, SpritesheetObj> m_spriteDict = new Dictionary<string, SpritesheetObj>(StringComparer.OrdinalIgnoreCase);
        // The sprites of sheets unloaded from a ContentManager: asked for again, their sheet is loaded again.
        private static Dictionary<string, LoadedSheet> m_unloadedSpriteDict = new Dictionary<string, LoadedSheet>(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<string, ContainerChildData[]> m_containerDict = new Dictionary<string, ContainerChildData[]>(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<string, SpriteFont> m_fontDict = new Dictionary<string, SpriteFont>(StringComparer.OrdinalIgnoreCase);
        private static string[] m_indexNames = { "" };
        private static Dictionary<string, int> m_nameIndices = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>True when the last load call loaded its spritesheet (false if it was missing or already loaded).</summary>
        public static bool justLoadedSpritesheetOk { get; private set; }

        #region Initialize and indices

        public static void Initialize(CultureInfo ci)
        {
            m_culture = ci;
            SortedSet<string> names = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string file in Directory.EnumerateFiles(AppContext.BaseDirectory, "*.xml", SearchOption.AllDirectories))
            {
                using (XmlReader reader = XmlReader.Create(file))
                {
                    if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != "spritesheet") { continue; }
                }
                names.UnionWith(XDocument.Load(file).Root.Elements().Select(e => (string)e.Attribute("name")));
            }
            m_indexNames = new[] { "" }.Concat(names).ToArray();
            m_nameIndices = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < m_indexNames.Length; i++)
            {
                m_nameIndices[m_indexNames[i]] = i;
            }
        }

        public static int GetIndexFromSpriteName(string spriteName)
        {
            int index;
            return spriteName != null && m_nameIndices.TryGetValue(spriteName, out index) ? index : 0;
        }

        public static string GetSpriteNameFromIndex(int index)
        {
            return index > 0 && index < m_indexNames.Length ? m_indexNames[index] : "";
        }

        #endregion

        #region Loading and unloading

        public static IEnumerable<object> LoadSpritesheetCoro(ContentManager content, string path)
        {
            string root = Path.Combine(AppContext.BaseDirectory, content.RootDirectory);
            string file = FindFile(root, path, ".xml");
            justLoadedSpritesheetOk = false;
            if (m_sheetDict.ContainsKey(file) || !File.Exists(file)) { yield break; }

            XDocument doc = XDocument.Load(file);
            yield return null;

            string asset = AssetName(root, path);
            AddSheet(file, path, doc, content.Load<Texture2D>(asset), content, asset);
            yield return null;
        }

        public static void LoadSpritesheet(GraphicsDevice device, string path, bool premultiplyAlpha)
        {
            string file = FindFile(AppContext.BaseDirectory, path, ".xml");
            justLoadedSpritesheetOk = false;
            if (m_sheetDict.ContainsKey(file) || !File.Exists(file)) { return; }

            using (FileStream stream = File.OpenRead(FindFile(AppContext.BaseDirectory, path, ".png")))
            {
                Texture2D texture = premultiplyAlpha ? Texture2D.FromStream(device, stream, DefaultColorProcessors.PremultiplyAlpha) : Texture2D.FromStream(device, stream);
                AddSheet(file, path, XDocument.Load(file), texture, null, null);
            }
        }

        /// <summary>Unloads a spritesheet loaded through a GraphicsDevice, disposing its texture.</summary>
        public static void UnloadSpritesheet(string path)
        {
            Unload(FindFile(AppContext.BaseDirectory, path, ".xml"), null);
        }

        /// <summary>Unloads a spritesheet loaded through this ContentManager; one loaded through another stays.</summary>
        public static void UnloadSpritesheet(ContentManager content, string path)
        {
            Unload(FindFile(Path.Combine(AppContext.BaseDirectory, content.RootDirectory), path, ".xml"), content);
        }

        /// <summary>Whether a spritesheet of this name (its file name, without folder or extension) is loaded.</summary>
        public static bool IsSpritesheetLoaded(string spritesheetName)
        {
            string name = Path.GetFileName(spritesheetName.Replace('\\', '/'));
            return m_sheetDict.Values.Any(sheet => string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private static void AddSheet(string file, string path, XDocument doc, Texture2D texture, ContentManager content, string asset)
        {
            LoadedSheet sheet = new LoadedSheet { Name = Path.GetFileNameWithoutExtension(file), SpritesheetPath = path, Content = content, AssetName = asset, Texture = texture };
            foreach (XElement sprite in doc.Root.Elements("sprite"))
            {
                string name = (string)sprite.Attribute("name");
                SpriteData[] frames = sprite.Elements("frame").Select((frame, i) => ReadFrame(frame, i + 1)).ToArray();
                TweenData[] tweens = sprite.Elements("tween").Select(t => new TweenData { Index = (int)Number(t, "index"), Rotation = Number(t, "rotation") }).ToArray();
                m_spriteDict[name] = new SpritesheetObj(name, path, texture, frames, tweens);
                m_unloadedSpriteDict.Remove(name);
                sheet.Names.Add(name);
            }
            foreach (XElement container in doc.Root.Elements("container"))
            {
                string name = (string)container.Attribute("name");
                m_containerDict[name] = container.Elements("child").Select(c => new ContainerChildData { SpriteName = (string)c.Attribute("sprite"), X = Number(c, "x"), Y = Number(c, "y") }).ToArray();
                sheet.Names.Add(name);
            }
            m_sheetDict[file] = sheet;
            justLoadedSpritesheetOk = true;
        }

        private static void Unload(string file, ContentManager content)
        {
            LoadedSheet sheet;
            if (!m_sheetDict.TryGetValue(file, out sheet) || sheet.Content != content) { return; }

            m_sheetDict.Remove(file);
            foreach (string name in sheet.Names)
            {
                if (m_spriteDict.Remove(name) && content != null) { m_unloadedSpriteDict[name] = sheet; }
                m_containerDict.Remove(name);
            }
            if (content == null) { sheet.Texture.Dispose(); }
            else { content.UnloadAsset(sheet.AssetName); }
        }

        private static SpriteData ReadFrame(XElement frame, int index)
        {
            SpriteData data = new SpriteData
            {
                Index = index,
                SSX = (int)Number(frame, "x"),
                SSY = (int)Number(frame, "y"),
                SSWidth = (int)Number(frame, "width"),
                SSHeight = (int)Number(frame, "height"),
                AnchorX = Number(frame, "anchorX"),
                AnchorY = Number(frame, "anchorY"),
                Label = (string)frame.Attribute("label") ?? "",
                HitboxArray = frame.Elements("hitbox").Select(h => ReadHitbox(h, Enum.Parse<HitboxType>((string)h.Attribute("type"), true))).ToArray(),
            };
            data.HitboxArray_count = data.HitboxArray.Length;
            XElement bounds = frame.Element("bounds");
            data.BoundingBox = bounds != null ? ReadHitbox(bounds, HitboxType.Bounds)
                : new Hitbox { Type = HitboxType.Bounds, X = -data.AnchorX, Y = -data.AnchorY, Width = data.SSWidth, Height = data.SSHeight };
            // A frame given no bounds holds its hitboxes, as a drawn frame does: the physics sorts objects into its quadtree
            // by their bounds before it tests their hitboxes.
            foreach (Hitbox hitbox in bounds != null ? new Hitbox[0] : data.HitboxArray)
            {
                float left = Math.Min(data.BoundingBox.X, hitbox.X), top = Math.Min(data.BoundingBox.Y, hitbox.Y);
                data.BoundingBox.Width = Math.Max(data.BoundingBox.X + data.BoundingBox.Width, hitbox.X + hitbox.Width) - left;
                data.BoundingBox.Height = Math.Max(data.BoundingBox.Y + data.BoundingBox.Height, hitbox.Y + hitbox.Height) - top;
                data.BoundingBox.X = left;
                data.BoundingBox.Y = top;
            }
            return data;
        }

        private static Hitbox ReadHitbox(XElement box, HitboxType type)
        {
            return new Hitbox { Type = type, X = Number(box, "x"), Y = Number(box, "y"), Width = Number(box, "width"), Height = Number(box, "height"), Rotation = Number(box, "rotation") };
        }

        private static float Number(XElement element, string attribute)
        {
            XAttribute value = element.Attribute(attribute);
            return value != null ? float.Parse(value.Value, m_culture) : 0f;
        }

        #endregion

        #region Queries

        public static bool HasSprite(string spriteName)
        {
            return spriteName != null && m_spriteDict.ContainsKey(spriteName);
        }

        public static bool HasContainer(string containerName)
        {
            return m_containerDict.ContainsKey(containerName);
        }

        /// <summary>The sprite; one of a sheet unloaded from a ContentManager loads that sheet again through it.</summary>
        public static SpritesheetObj GetSpritesheetObj(string spriteName)
        {
            LoadedSheet unloaded;
            if (!m_spriteDict.ContainsKey(spriteName) && m_unloadedSpriteDict.TryGetValue(spriteName, out unloaded))
            {
                foreach (object step in LoadSpritesheetCoro(unloaded.Content, unloaded.SpritesheetPath)) { }
            }
            return m_spriteDict[spriteName];
        }

        public static ContainerChildData[] GetContainerChildren(string containerName)
        {
            return m_containerDict[containerName];
        }

        #endregion

        #region Fonts

        /// <summary>Loads a SpriteFont, kept under its file name ("Fonts//NotoSans35" as "NotoSans35").</summary>
        public static IEnumerable<object> LoadSpriteFont(ContentManager content, string path)
        {
            string asset = AssetName(Path.Combine(AppContext.BaseDirectory, content.RootDirectory), path);
            m_fontDict[Path.GetFileName(asset)] = content.Load<SpriteFont>(asset);
            yield return null;
        }

        public static SpriteFont GetSpriteFont(string fontName)
        {
            return m_fontDict[fontName];
        }

        #endregion

        #region Paths

        // The asset name of "<path>.xnb" under a ContentManager's root, with the letter case found on disk.
        private static string AssetName(string root, string path)
        {
            return Path.ChangeExtension(Path.GetRelativePath(root, FindFile(root, path, ".xnb")), null);
        }

        // The file "<path><extension>" (relative to root unless rooted), each part of the path matched against the
        // folder's entries whatever its letter case; a part that matches nothing is kept as written.
        private static string FindFile(string root, string path, string extension)
        {
            string found = path.StartsWith("/") || path.StartsWith("\\") ? "/" : root;
            foreach (string part in (path + extension).Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = Path.Combine(found, part);
                if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(found))
                {
                    next = Directory.EnumerateFileSystemEntries(found).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) ?? next;
                }
                found = next;
            }
            return found;
        }

        #endregion
    }
}
