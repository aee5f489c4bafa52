using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using Xunit;

namespace Tests.Engine
{
    public class PhysicsScreenPoolTests
    {
        #region Physics

        // A non-rigid 20x20 body whose one hitbox has the given type; it records its collision responses.
        public class Box : CollHullObj
        {
            public HitboxType BoxType;
            public List<(GameObj Other, Vector2 Mtd, HitboxType OtherType)> Hits = new List<(GameObj, Vector2, HitboxType)>();

            public Box(HitboxType type, float x, float y, int collisionID, bool rigid = false) : base(20, 20)
            {
                BoxType = type;
                X = x;
                Y = y;
                CollisionID = collisionID;
                Collidable = true;
                rigidBody = rigid;
                terrainCollidable = true;
                weaponCollidable = true;
            }

            public override void UpdateHitboxes()
            {
                base.UpdateHitboxes();
                HitboxesArray[0].Type = BoxType;
            }

            public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
            {
                Hits.Add((otherObj, mtd, otherBox.Type));
            }
        }

        private static void RunPhysics(params GameObj[] objs)
        {
            PhysicsManager physics = new PhysicsManager();
            foreach (GameObj obj in objs)
                physics.AddObj(obj);
            physics.Update(1 / 60f, new CDGRect(-100, -100, 400, 400));
        }

        [Fact]
        public void WeaponBoxOnBodyBox_BothGetTheMtd_ATerrainBoxIgnoresThem()
        {
            Box weapon = new Box(HitboxType.Weapon, 0, 0, 1);
            Box body = new Box(HitboxType.Body, 10, 0, 2);
            Box terrain = new Box(HitboxType.Terrain, 5, 5, 3);

            RunPhysics(weapon, body, terrain);

            Assert.NotEmpty(weapon.Hits);
            Assert.All(weapon.Hits, hit => Assert.Same(body, hit.Other));
            Assert.All(weapon.Hits, hit => Assert.Equal(HitboxType.Body, hit.OtherType));
            Assert.All(weapon.Hits, hit => Assert.Equal(10f, Math.Abs(hit.Mtd.X), 3));
            Assert.All(weapon.Hits, hit => Assert.Equal(0f, hit.Mtd.Y, 3));
            Assert.Equal(weapon.Hits.Select(hit => -hit.Mtd).OrderBy(v => v.X), body.Hits.Select(hit => hit.Mtd).OrderBy(v => v.X));
            Assert.All(body.Hits, hit => Assert.Equal(HitboxType.Weapon, hit.OtherType));
            Assert.Empty(terrain.Hits);
        }

        [Fact]
        public void CollHull_PushesTerrainBoxes_NotBodyBoxes_AndRigidBodiesNeverMeet()
        {
            CollHullObj hull = new CollHullObj(100, 20);
            hull.Collidable = true;
            hull.CollisionID = 1;
            Box walker = new Box(HitboxType.Terrain, 10, 15, 2);
            Box ghost = new Box(HitboxType.Body, 50, 10, 3);
            Box rigid = new Box(HitboxType.Terrain, 80, 10, 4, rigid: true);

            RunPhysics(hull, walker, ghost, rigid);

            Assert.NotEmpty(walker.Hits);
            Assert.All(walker.Hits, hit => Assert.Same(hull, hit.Other));
            Assert.All(walker.Hits, hit => Assert.Equal(HitboxType.Terrain, hit.OtherType));
            Assert.All(walker.Hits, hit => Assert.Equal(5f, Math.Abs(hit.Mtd.Y), 3));
            Assert.Empty(ghost.Hits);
            Assert.Empty(rigid.Hits);
        }

        #endregion Physics

        #region Pools

        public class Item : IDisposableObj
        {
            public bool IsDisposed { get; private set; }
            public void Dispose() { IsDisposed = true; }
        }

        [Fact]
        public void Pool_HandsOutTakesBackAndReuses()
        {
            CDGPool<Item> pool = new CDGPool<Item>();
            Item a = new Item(), b = new Item();
            pool.AddToPool(a);
            pool.AddToPool(b);

            Item first = pool.CheckOut();
            Item second = pool.CheckOut();
            Assert.NotSame(first, second);
            Assert.Equal(2, pool.NumActiveObjs);
            Assert.Null(pool.CheckOutReturnNull());
            Assert.Throws<InvalidOperationException>(() => pool.CheckOut());

            pool.CheckIn(first);
            pool.CheckIn(first); // already back: ignored, not free twice
            Assert.Equal(new[] { second }, pool.ActiveObjList);
            Assert.Same(first, pool.CheckOut());
            Assert.Null(pool.CheckOutReturnNull());

            pool.CheckInNode(pool.ActiveObjList.First);
            Assert.Equal(new[] { first }, pool.ActiveObjList);

            pool.Dispose();
            Assert.True(a.IsDisposed && b.IsDisposed);
        }

        private enum Kind { Hull }

        private class HullManager : CDGPoolManager
        {
            public int Created;

            public HullManager()
            {
                CreateNewPoolType(Kind.Hull);
                AddObjToPool(Kind.Hull, CreateNewObj(Kind.Hull));
            }

            protected override GameObj CreateNewObj(Enum enumType)
            {
                Created++;
                return new CollHullObj(1, 1);
            }
        }

        [Fact]
        public void PoolManager_GrowsWhenEmpty_UpdateResetsAndReturnsInactiveObjs()
        {
            HullManager manager = new HullManager();

            GameObj kept = manager.GetFreeObj(Kind.Hull);
            GameObj done = manager.GetFreeObj(Kind.Hull);
            Assert.Equal(2, manager.Created);
            Assert.Equal(2, manager.GetNumActiveObjs(Kind.Hull));

            kept.Active = true;
            done.Active = false;
            done.Visible = true;
            done.Opacity = 0.2f;
            done.Scale = new Vector2(3);
            manager.Update(1 / 60f);

            Assert.Equal(new[] { kept }, manager.GetActiveObjList(Kind.Hull));
            Assert.False(done.Visible);
            Assert.Equal(1f, done.Opacity);
            Assert.Equal(Vector2.One, done.Scale);
            Assert.Same(done, manager.GetFreeObj(Kind.Hull));
            Assert.Equal(2, manager.Created);

            manager.DestroyObj(Kind.Hull, kept);
            Assert.Equal(new[] { done }, manager.GetActiveObjList(Kind.Hull));
        }

        #endregion Pools

        #region Screens

        private class LogScreen : Screen
        {
            private string m_name;
            private List<string> m_log;
            public Action OnUpdate;

            public LogScreen(string name, List<string> log, ScreenManager manager, bool updateIfCovered, bool drawIfCovered)
            {
                m_name = name;
                m_log = log;
                ScreenManager = manager;
                UpdateIfCovered = updateIfCovered;
                DrawIfCovered = drawIfCovered;
            }

            public override void OnEnter() { m_log.Add(m_name + ".enter:" + ScreenManager.HasScreen(this)); }
            public override void OnExit() { m_log.Add(m_name + ".exit"); }
            public override void HandleInput() { m_log.Add(m_name + ".input"); }
            public override void Draw(float elapsedSeconds) { m_log.Add(m_name + ".draw"); }

            public override void Update(float elapsedSeconds)
            {
                m_log.Add(m_name + ".update");
                OnUpdate?.Invoke();
            }
        }

        [Fact]
        public void ScreenManager_TopScreenRuns_CoveredScreensOnlyWhenTheyAllow()
        {
            List<string> log = new List<string>();
            ScreenManager manager = new ScreenManager(null, null);
            LogScreen bottom = new LogScreen("bottom", log, manager, updateIfCovered: true, drawIfCovered: false);
            LogScreen middle = new LogScreen("middle", log, manager, updateIfCovered: false, drawIfCovered: true);
            LogScreen top = new LogScreen("top", log, manager, updateIfCovered: false, drawIfCovered: false);

            manager.AddScreen(bottom);
            manager.AddScreen(top);
            manager.AddScreenAt(middle, 1);
            Assert.Equal(new Screen[] { bottom, middle, top }, manager.GetScreens());
            Assert.Same(top, manager.CurrentScreen);
            Assert.Equal(new[] { "bottom.enter:True", "top.enter:True", "middle.enter:True" }, log);

            log.Clear();
            manager.Update(1 / 60f);
            manager.Draw(1 / 60f);
            Assert.Equal(new[] { "top.input", "bottom.update", "top.update", "middle.draw", "top.draw" }, log);

            // a screen removed by another during the update is not updated any more
            log.Clear();
            bottom.OnUpdate = () => manager.RemoveScreen(top, true);
            manager.Update(1 / 60f);
            Assert.Equal(new[] { "top.input", "bottom.update", "top.exit" }, log);
            Assert.True(top.IsDisposed);
            Assert.False(manager.HasScreen(top));

            log.Clear();
            bottom.OnUpdate = null;
            manager.RemoveScreen(bottom);
            Assert.False(bottom.IsDisposed);
            manager.Update(1 / 60f);
            Assert.Equal(new[] { "bottom.exit", "middle.input", "middle.update" }, log);
        }

        // A Game and its window: run alone, after the parallel tests.
        [CollectionDefinition("VirtualScreen", DisableParallelization = true)]
        [Collection("VirtualScreen")]
        public class VirtualScreenTests
        {
            [Fact]
            public void VirtualScreen_ScalesToTheWindow_LetterboxedToItsAspect()
            {
                using (Game game = new Game())
                using (GraphicsDeviceManager graphics = new GraphicsDeviceManager(game)) // disposed first: the device with it
                {
                    graphics.PreferredBackBufferWidth = 1280;
                    graphics.PreferredBackBufferHeight = 1024;
                    ((IGraphicsDeviceManager)graphics).CreateDevice();
                    GraphicsDevice device = game.GraphicsDevice;

                    VirtualScreen screen = new VirtualScreen(960, 540, device);
                    Assert.Equal(1280, screen.physicalWidth);
                    Assert.Equal(4f / 3f, screen.physicalScaleX, 4);
                    Assert.Equal(4f / 3f, screen.physicalScaleY, 4);

                    screen.BeginCapture();
                    device.Clear(Color.White);
                    screen.EndCapture();

                    // drawn onto a window-sized target: 960x540 * 4/3 = 1280x720, with 152-pixel bars above and below
                    using (RenderTarget2D window = new RenderTarget2D(device, 1280, 1024))
                    {
                        Camera2D camera = new Camera2D(device, 960, 540);
                        device.SetRenderTarget(window);
                        device.Clear(Color.Black);
                        camera.Begin();
                        screen.Draw(camera, SpriteEffects.None);
                        camera.End();
                        device.SetRenderTarget(null);

                        Color[] pixels = new Color[1280 * 1024];
                        window.GetData(pixels);
                        Assert.Equal(new[] { Color.Black, Color.White, Color.White, Color.Black },
                            new[] { 151, 152, 871, 872 }.Select(y => pixels[y * 1280 + 640]));
                        Assert.Equal(Color.White, pixels[500 * 1280]);
                    }

                    // a new window size is taken on the Update after PhysicalResolutionChanged
                    graphics.PreferredBackBufferWidth = 1920;
                    graphics.PreferredBackBufferHeight = 1080;
                    graphics.ApplyChanges();
                    screen.PhysicalResolutionChanged();
                    Assert.Equal(1280, screen.physicalWidth);
                    screen.Update();
                    Assert.Equal(1920, screen.physicalWidth);
                    Assert.Equal(2f, screen.physicalScaleY, 4);
                }
            }
        }

        #endregion Screens
    }
}
