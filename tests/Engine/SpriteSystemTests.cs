using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using Xunit;

namespace Tests.Engine
{
    [Collection("SpriteLibrary")]
    public class SpriteSystemTests : IClassFixture<SpriteSystemTests.GraphicsFixture>, IDisposable
    {
        public class GraphicsFixture : IDisposable
        {
            public Game Game = new Game();
            private GraphicsDeviceManager m_graphics;

            public GraphicsFixture()
            {
                m_graphics = new GraphicsDeviceManager(Game);
                ((IGraphicsDeviceManager)m_graphics).CreateDevice();
            }

            public void Dispose()
            {
                m_graphics.Dispose();
                Game.Dispose();
            }
        }

        private const string HeroSheet =
            "<spritesheet>" +
            "<sprite name='T_Hero_Sprite'>" +
            "<frame x='0' y='0' width='4' height='2' anchorX='2' anchorY='2' />" +
            "<frame x='4' y='0' width='4' height='2' anchorX='1.5' anchorY='2' label='Hit'>" +
            "<bounds x='-1' y='-2' width='3' height='2' />" +
            "<hitbox type='Weapon' x='1' y='-1' width='5' height='1' rotation='45' /><hitbox type='body' x='-1' y='-2' width='2' height='2' />" +
            "</frame>" +
            "<tween index='1' rotation='0' /><tween index='30' rotation='90' />" +
            "</sprite>" +
            "<container name='T_Card_Container'><child sprite='T_Hero_Sprite' x='10' y='-5' /></container>" +
            "</spritesheet>";

        private GraphicsFixture m_graphics;
        private string m_dir = Path.Combine(Path.GetTempPath(), "SpriteSystemTests_" + Guid.NewGuid().ToString("N"));

        public SpriteSystemTests(GraphicsFixture graphics)
        {
            m_graphics = graphics;
        }

        public void Dispose()
        {
            if (Directory.Exists(m_dir)) { Directory.Delete(m_dir, true); }
        }

        // Writes "<dir>/<path>.xml" and its texture: "<path>.xnb" (uncompressed DesktopGL Texture2D) or "<path>.png".
        private void WriteSheet(string path, string xml, bool png = false)
        {
            string file = Path.Combine(m_dir, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file + ".xml", xml);
            if (png)
            {
                Texture2D texture = new Texture2D(m_graphics.Game.GraphicsDevice, 8, 2);
                using (FileStream stream = File.Create(file + ".png")) { texture.SaveAsPng(stream, 8, 2); }
            }
            else
            {
                WriteXnb(file + ".xnb", new[] { "Texture2DReader" }, w => WriteTexture(w, 8, 2));
            }
        }

        private static void WriteTexture(BinaryWriter w, int width, int height)
        {
            w.Write(0); w.Write(width); w.Write(height); w.Write(1); w.Write(width * height * 4); w.Write(new byte[width * height * 4]);
        }

        private static void WriteXnb(string file, string[] readers, Action<BinaryWriter> writeAsset)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            w.Write7BitEncodedInt(readers.Length);
            foreach (string reader in readers) { w.Write("Microsoft.Xna.Framework.Content." + reader); w.Write(0); }
            w.Write7BitEncodedInt(0);
            w.Write7BitEncodedInt(1);
            writeAsset(w);
            using (BinaryWriter f = new BinaryWriter(File.Create(file)))
            {
                f.Write("XNBd"u8.ToArray()); f.Write((byte)5); f.Write((byte)0); f.Write((int)body.Length + 10); f.Write(body.ToArray());
            }
        }

        private ContentManager NewContent()
        {
            return new ContentManager(m_graphics.Game.Services, m_dir);
        }

        [Fact]
        public void ContentSheet_LoadsFramesHitboxesTweensAndContainers_WhateverThePathCase()
        {
            WriteSheet("Art/Misc/HeroSpritesheet", HeroSheet);
            ContentManager content = NewContent();

            Assert.Equal(2, SpriteLibrary.LoadSpritesheetCoro(content, "art//MISC//herospritesheet").Count());
            Assert.True(SpriteLibrary.justLoadedSpritesheetOk);
            Assert.True(SpriteLibrary.HasSprite("T_Hero_Sprite"));
            SpritesheetObj so = SpriteLibrary.GetSpritesheetObj("T_Hero_Sprite");
            Assert.Equal(8, so.SSTexture.Width);
            Assert.Equal("art//MISC//herospritesheet", so.SpritesheetPath);

            SpriteData[] frames = so.GetSpriteDataArray();
            Assert.Equal(new[] { 1, 2 }, frames.Select(f => f.Index));
            Assert.Equal(new Vector2(1.5f, 2), new Vector2(frames[1].AnchorX, frames[1].AnchorY));
            Assert.Equal(new Rectangle(4, 0, 4, 2), new Rectangle(frames[1].SSX, frames[1].SSY, frames[1].SSWidth, frames[1].SSHeight));
            Assert.Equal(new[] { "", "Hit" }, frames.Select(f => f.Label));
            // Without a bounds element the bounding box is the frame around its anchor.
            Assert.Equal(new Rectangle(-2, -2, 4, 2), frames[0].BoundingBox.ToRect());
            Assert.Equal(new Rectangle(-1, -2, 3, 2), frames[1].BoundingBox.ToRect());
            Assert.Equal(0, frames[0].HitboxArray_count);
            Assert.Equal(2, frames[1].HitboxArray_count);
            Hitbox weapon = frames[1].HitboxArray[0];
            Assert.Equal((HitboxType.Weapon, 45f, new Rectangle(1, -1, 5, 1)), (weapon.Type, weapon.Rotation, weapon.ToRect()));
            Assert.Equal(HitboxType.Body, frames[1].HitboxArray[1].Type);
            Assert.Equal(new[] { (1, 0f), (30, 90f) }, so.GetTweenDataArray().Select(t => (t.Index, t.Rotation)));

            // SpriteObj clears the arrays it was given when it changes sprite: the library keeps its own.
            Array.Clear(frames, 0, frames.Length);
            Assert.Equal("Hit", so.spriteDataArray[1].Label);

            Assert.True(SpriteLibrary.HasContainer("T_Card_Container"));
            Assert.False(SpriteLibrary.HasSprite("T_Card_Container"));
            ContainerChildData child = SpriteLibrary.GetContainerChildren("T_Card_Container").Single();
            Assert.Equal(("T_Hero_Sprite", 10f, -5f), (child.SpriteName, child.X, child.Y));

            // A second load of the same file under another spelling loads nothing.
            SpriteLibrary.LoadSpritesheetCoro(content, "Art\\Misc\\HeroSpritesheet").Count();
            Assert.False(SpriteLibrary.justLoadedSpritesheetOk);
            SpriteLibrary.UnloadSpritesheet(content, "ART//misc//HEROSPRITESHEET");
            Assert.False(SpriteLibrary.HasSprite("T_Hero_Sprite"));
            Assert.False(SpriteLibrary.HasContainer("T_Card_Container"));
        }

        [Fact]
        public void DeviceSheet_AbsoluteBackslashPathInAnyCase_LoadsAndUnloads()
        {
            WriteSheet("Art/Input/InputIcons_Pad_Spritesheet", "<spritesheet><sprite name='T_PadA_Sprite'><frame width='8' height='2' /></sprite></spritesheet>", true);
            string path = m_dir.Replace('/', '\\') + "\\ART\\\\input\\inputicons_pad_spritesheet";

            SpriteLibrary.LoadSpritesheet(m_graphics.Game.GraphicsDevice, path, true);

            Assert.True(SpriteLibrary.justLoadedSpritesheetOk);
            Assert.True(SpriteLibrary.IsSpritesheetLoaded("inputicons_pad_spritesheet"));
            Texture2D texture = SpriteLibrary.GetSpritesheetObj("T_PadA_Sprite").SSTexture;
            Assert.Equal(new Point(8, 2), new Point(texture.Width, texture.Height));

            SpriteLibrary.UnloadSpritesheet(path);
            Assert.False(SpriteLibrary.HasSprite("T_PadA_Sprite"));
            Assert.False(SpriteLibrary.IsSpritesheetLoaded("InputIcons_Pad_Spritesheet"));
            Assert.True(texture.IsDisposed);
        }

        [Fact]
        public void UnknownSpriteAndMissingSheet_StayBlank()
        {
            Assert.False(SpriteLibrary.HasSprite("T_Nowhere_Sprite"));
            Assert.False(SpriteLibrary.HasSprite(null));
            Assert.Empty(SpriteLibrary.LoadSpritesheetCoro(NewContent(), "Art//Misc//NoSuchSpritesheet"));
            Assert.False(SpriteLibrary.justLoadedSpritesheetOk);
        }

        [Fact]
        public void Unload_OnlyThroughTheContentManagerThatLoadedTheSheet()
        {
            WriteSheet("Owned_Spritesheet", "<spritesheet><sprite name='T_Owned_Sprite'><frame width='8' height='2' /></sprite></spritesheet>");
            ContentManager owner = NewContent();
            SpriteLibrary.LoadSpritesheetCoro(owner, "Owned_Spritesheet").Count();

            SpriteLibrary.UnloadSpritesheet(NewContent(), "Owned_Spritesheet");
            Assert.True(SpriteLibrary.HasSprite("T_Owned_Sprite"));
            SpriteLibrary.UnloadSpritesheet(owner, "Owned_Spritesheet");
            Assert.False(SpriteLibrary.HasSprite("T_Owned_Sprite"));
        }

        [Fact]
        public void Indices_RoundTripAndDoNotDependOnLoadOrder()
        {
            // Initialize numbers the descriptions under the program's folder.
            m_dir = Path.Combine(AppContext.BaseDirectory, Path.GetFileName(m_dir));
            WriteSheet("A_Spritesheet", "<spritesheet><sprite name='T_Zeta_Sprite' /><container name='T_Alpha_Container' /></spritesheet>");
            WriteSheet("B_Spritesheet", "<spritesheet><sprite name='T_Mid_Sprite' /></spritesheet>");
            SpriteLibrary.Initialize(CultureInfo.InvariantCulture);
            string[] names = { "T_Zeta_Sprite", "T_Alpha_Container", "T_Mid_Sprite" };
            int[] before = names.Select(SpriteLibrary.GetIndexFromSpriteName).ToArray();

            ContentManager content = NewContent();
            SpriteLibrary.LoadSpritesheetCoro(content, "B_Spritesheet").Count();
            SpriteLibrary.LoadSpritesheetCoro(content, "A_Spritesheet").Count();

            Assert.Equal(before, names.Select(SpriteLibrary.GetIndexFromSpriteName));
            Assert.Equal(3, before.Distinct().Count());
            Assert.All(before, index => Assert.InRange(index, 1, ushort.MaxValue));
            Assert.Equal(names, before.Select(SpriteLibrary.GetSpriteNameFromIndex));
            Assert.Equal(0, SpriteLibrary.GetIndexFromSpriteName("T_Unknown_Sprite"));
            Assert.Equal("", SpriteLibrary.GetSpriteNameFromIndex(0));
            SpriteLibrary.UnloadSpritesheet(content, "A_Spritesheet");
            SpriteLibrary.UnloadSpritesheet(content, "B_Spritesheet");
        }

        [Fact]
        public void SpriteFont_LoadsFromAnyCaseAndIsFoundByItsName()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "Fonts"));
            WriteXnb(Path.Combine(m_dir, "Fonts", "TestFont35.xnb"),
                new[] { "SpriteFontReader", "Texture2DReader", "ListReader`1[[Microsoft.Xna.Framework.Rectangle]]", "RectangleReader",
                        "ListReader`1[[System.Char]]", "CharReader", "ListReader`1[[Microsoft.Xna.Framework.Vector3]]", "Vector3Reader" },
                w =>
                {
                    w.Write7BitEncodedInt(2); WriteTexture(w, 1, 1);
                    for (int i = 0; i < 2; i++) { w.Write7BitEncodedInt(3); w.Write(1); w.Write(0); w.Write(0); w.Write(1); w.Write(1); }
                    w.Write7BitEncodedInt(5); w.Write(1); w.Write('a');
                    w.Write(42); w.Write(0f);
                    w.Write7BitEncodedInt(7); w.Write(1); w.Write(0f); w.Write(8f); w.Write(0f);
                    w.Write(false);
                });

            Assert.Single(SpriteLibrary.LoadSpriteFont(NewContent(), "fonts//testfont35"));

            Assert.Equal(42, SpriteLibrary.GetSpriteFont("TestFont35").LineSpacing);
        }
    }
}
