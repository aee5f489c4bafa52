using System;
using System.IO;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using Xunit;

namespace Tests.Engine
{
    [Collection("SpriteLibrary")]
    public class ObjectModelTests : IClassFixture<ObjectModelTests.SheetFixture>
    {
        // A device and a loaded sheet: a white 10x4 sprite (two frames, anchored at its top-left corner) and two
        // containers of it.
        public class SheetFixture : IDisposable
        {
            public Game Game = new Game();
            private GraphicsDeviceManager m_graphics;
            public string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ObjectModelTests_" + Guid.NewGuid().ToString("N"), "Sheet");

            public SheetFixture()
            {
                m_graphics = new GraphicsDeviceManager(Game);
                ((IGraphicsDeviceManager)m_graphics).CreateDevice();
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
                File.WriteAllText(Path + ".xml",
                    "<spritesheet><sprite name='T_OM_Box_Sprite'>" +
                    "<frame x='0' y='0' width='10' height='4' /><frame x='10' y='0' width='10' height='4' label='End' />" +
                    "</sprite>" +
                    "<container name='T_OM_Pair_Container'><child sprite='T_OM_Box_Sprite' x='0' y='0' /><child sprite='T_OM_Box_Sprite' x='20' y='5' /></container>" +
                    "<container name='T_OM_One_Container'><child sprite='T_OM_Box_Sprite' x='-5' y='0' /></container>" +
                    "</spritesheet>");
                Texture2D texture = new Texture2D(Game.GraphicsDevice, 20, 4);
                Color[] white = new Color[80];
                Array.Fill(white, Color.White);
                texture.SetData(white);
                using (FileStream stream = File.Create(Path + ".png")) { texture.SaveAsPng(stream, 20, 4); }
                SpriteLibrary.LoadSpritesheet(Game.GraphicsDevice, Path, false);
            }

            public void Dispose()
            {
                SpriteLibrary.UnloadSpritesheet(Path);
                Directory.Delete(System.IO.Path.GetDirectoryName(Path), true);
                m_graphics.Dispose();
                Game.Dispose();
            }
        }

        private GraphicsDevice m_device;

        public ObjectModelTests(SheetFixture fixture)
        {
            m_device = fixture.Game.GraphicsDevice;
        }

        private static void AssertRect(CDGRect expected, CDGRect actual)
        {
            Assert.Equal(expected.X, actual.X, 3);
            Assert.Equal(expected.Y, actual.Y, 3);
            Assert.Equal(expected.Width, actual.Width, 3);
            Assert.Equal(expected.Height, actual.Height, 3);
        }

        #region Containers

        [Fact]
        public void ChildOfMovedScaledTurnedFlippedContainer_IsPlacedAndDrawnWhereTheContainerPutsIt()
        {
            ContainerObj container = new ContainerObj("");
            SpriteObj child = new SpriteObj("T_OM_Box_Sprite");
            child.Position = new Vector2(10, 0);
            container.AddChild(child);
            container.Position = new Vector2(100, 50);
            container.Scale = new Vector2(2, 2);
            container.Rotation = 90;
            container.Flip = SpriteEffects.FlipHorizontally;

            // (10, 0) mirrored, doubled, turned a quarter clockwise: 20 above the container
            Assert.Equal(100f, child.AbsX, 3);
            Assert.Equal(30f, child.AbsY, 3);
            Assert.Equal(90f, child.AbsRotation);
            Assert.Equal(new Vector2(2, 2), child.AbsScale);
            Assert.Equal(SpriteEffects.FlipHorizontally, child.Flip);
            // the 10x4 box, mirrored to the left of the child and doubled (20x8), then turned: 8 wide, 20 high above it
            AssertRect(new CDGRect(92, 10, 8, 20), child.AbsBounds);
            AssertRect(new CDGRect(92, 10, 8, 20), container.AbsBounds);
            AssertRect(new CDGRect(-8, -40, 8, 20), container.Bounds);

            // drawn through a camera zoomed by 2 whose view's top-left is (46, -30): on screen at (92, 80) to (108, 120)
            Camera2D camera = new Camera2D(m_device, 200, 200);
            camera.Position = new Vector2(96, 20);
            camera.Zoom = 2;
            Color[] pixels = Render(camera, () => container.Draw(camera, 0));
            Func<int, int, Color> at = (x, y) => pixels[y * 200 + x];
            Assert.Equal(new[] { Color.White, Color.White, Color.White }, new[] { at(93, 81), at(100, 100), at(107, 119) });
            Assert.Equal(new[] { Color.Black, Color.Black, Color.Black, Color.Black }, new[] { at(90, 100), at(110, 100), at(100, 78), at(100, 122) });
        }

        [Fact]
        public void ContainerFromTheLibrary_BuildsItsSprites_ChangeSpriteReplacesThemAndKeepsAddedChildren()
        {
            ContainerObj container = new ContainerObj("T_OM_Pair_Container");
            SpriteObj added = new SpriteObj("T_OM_Box_Sprite");
            container.AddChild(added);

            Assert.Equal(3, container.NumChildren);
            Assert.Equal(new Vector2(20, 5), container.GetChildAt(1).Position);
            AssertRect(new CDGRect(0, 0, 30, 9), container.Bounds);

            container.PlayAnimation("End", "End");
            Assert.Equal(2, container.endingIndex);
            Assert.Equal(2, ((SpriteObj)container.GetChildAt(1)).CurrentFrame);

            container.ChangeSprite("T_OM_One_Container");
            Assert.Equal(2, container.NumChildren);
            Assert.Equal(new Vector2(-5, 0), container.GetChildAt(0).Position);
            Assert.Same(added, container.GetChildAt(1));
            Assert.Equal(1, container.CurrentFrame);
            Assert.False(container.IsAnimating);
        }

        private class CountedContainer : ContainerObj
        {
            public int Runs;

            public CountedContainer() : base("") { }

            public override void Dispose()
            {
                if (!IsDisposed)
                {
                    Runs++;
                    base.Dispose();
                }
            }
        }

        [Fact]
        public void Dispose_RunsOnce_AndDisposesTheChildren()
        {
            CountedContainer container = new CountedContainer();
            SpriteObj child = new SpriteObj("T_OM_Box_Sprite");
            container.AddChild(child);

            container.Dispose();
            container.Dispose();

            Assert.Equal(1, container.Runs);
            Assert.True(container.IsDisposed);
            Assert.True(child.IsDisposed);
            Assert.Null(child.Parent);
            Assert.Equal(0, container.NumChildren);
        }

        #endregion

        #region Physics, rectangles and math

        [Fact]
        public void UpdatePhysics_PullsAWeightedObjectUpToTerminalVelocity_ThenMovesItByItsAcceleration()
        {
            SpriteObj obj = new SpriteObj("T_OM_Box_Sprite");
            obj.PhysicsManager = new PhysicsManager { Gravity = new Vector2(0, 1000), TerminalVelocity = 50 };
            obj.Weighted = true;
            obj.AccelerationX = 10;

            obj.UpdatePhysics(0.1f);

            Assert.Equal(new Vector2(10, 50), obj.Acceleration);
            Assert.Equal(1f, obj.X, 3);
            Assert.Equal(5f, obj.Y, 3);
        }

        [Fact]
        public void CDGRect_HoldsItsLeftAndTopEdges_NotItsRightAndBottomOnes()
        {
            CDGRect rect = new CDGRect(0, 0, 10, 10);

            Assert.True(rect.Contains(new Vector2(0, 0)));
            Assert.False(rect.Contains(new Vector2(10, 5)));
            Assert.False(rect.Contains(new Vector2(5, 10)));
            Assert.True(rect.ContainsMargin(new Vector2(12, 5), 3));
            Assert.True(rect.Contains(new CDGRect(0, 0, 10, 10)));
            Assert.False(rect.Contains(new CDGRect(1, 1, 10, 1)));

            Assert.False(rect.Intersects(new CDGRect(10, 0, 5, 5)));
            Assert.False(rect.Intersects(new CDGRect(0, -5, 5, 5)));
            Assert.True(rect.Intersects(new CDGRect(9.5f, 9.5f, 5, 5)));
        }

        [Fact]
        public void RotatedRectIntersectsMTD_IsTheShortestPushOfTheFirstOutOfTheSecond_OrZeroWhenApart()
        {
            CDGRect square = new CDGRect(0, 0, 10, 10);

            Vector2 mtd = CDGMath.RotatedRectIntersectsMTD(square, 0, Vector2.Zero, new CDGRect(8, 2, 10, 10), 0, Vector2.Zero);
            Assert.Equal(-2f, mtd.X, 3);
            Assert.Equal(0f, mtd.Y, 3);

            // turned a quarter about its top-left corner, the square lies at x -10..0: it overlaps (-2..8) by 2
            mtd = CDGMath.RotatedRectIntersectsMTD(square, 90, Vector2.Zero, new CDGRect(-2, 0, 10, 10), 0, Vector2.Zero);
            Assert.Equal(-2f, mtd.X, 3);
            Assert.Equal(0f, mtd.Y, 3);

            // turned 45 degrees it is a diamond over x = y: a box under that line is apart though their bounding boxes overlap
            Assert.Equal(Vector2.Zero, CDGMath.RotatedRectIntersectsMTD(square, 45, Vector2.Zero, new CDGRect(5, -1, 4, 2), 0, Vector2.Zero));
            Assert.Equal(Vector2.Zero, CDGMath.RotatedRectIntersectsMTD(square, 0, Vector2.Zero, new CDGRect(10, 0, 5, 5), 0, Vector2.Zero));
        }

        [Fact]
        public void TurnToFace_TurnsTheOrientationByAtMostTheTurnSpeed()
        {
            SpriteObj obj = new SpriteObj("T_OM_Box_Sprite");
            obj.TurnSpeed = 45;

            CDGMath.TurnToFace(obj, new Vector2(0, 100), 1);
            Assert.Equal(MathHelper.PiOver4, obj.Orientation, 4);

            CDGMath.TurnToFace(obj, new Vector2(0, 100), 2);
            Assert.Equal(MathHelper.PiOver2, obj.Orientation, 4);
        }

        #endregion

        #region Camera

        [Fact]
        public void Camera_ResetSpriteBatchDrawCall_BeginsAgainWithTheSameTransform()
        {
            Camera2D camera = new Camera2D(m_device, 200, 100);
            camera.setZoomByWidth(100);
            camera.Position = new Vector2(50, 25);
            AssertRect(new CDGRect(0, 0, 100, 50), camera.RelBounds);

            Texture2D pixel = new Texture2D(m_device, 1, 1);
            pixel.SetData(new[] { Color.White });
            Color[] pixels = Render(camera, () =>
            {
                camera.ResetSpriteBatchDrawCall();
                Assert.True(camera.beginCalled);
                camera.Draw(pixel, new Rectangle(10, 10, 5, 5), Color.White);
            }, 200, 100);

            // world (10, 10) to (15, 15) zoomed by 2 from the view's corner (0, 0)
            Assert.Equal(Color.White, pixels[25 * 200 + 25]);
            Assert.Equal(Color.Black, pixels[12 * 200 + 12]);
            Assert.False(camera.beginCalled);
        }

        // Draws through the camera's transform onto a black target, and reads it back.
        private Color[] Render(Camera2D camera, Action draw, int width = 200, int height = 200)
        {
            using (RenderTarget2D target = new RenderTarget2D(m_device, width, height))
            {
                m_device.SetRenderTarget(target);
                Assert.Same(target, camera.currentRenderTarget);
                m_device.Clear(Color.Black);
                camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, camera.TransformMatrix);
                draw();
                camera.End();
                m_device.SetRenderTarget(null);

                Color[] pixels = new Color[width * height];
                target.GetData(pixels);
                return pixels;
            }
        }

        #endregion
    }
}
