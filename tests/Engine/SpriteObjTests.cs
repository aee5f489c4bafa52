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
    public class SpriteObjTests : IClassFixture<SpriteObjTests.SheetFixture>
    {
        // A device and a loaded sheet: a 16x4 texture cut in four 4x4 frames, labelled Start, -, Hit (with its own
        // bounds) and End, each anchored at its own point.
        public class SheetFixture : IDisposable
        {
            public Game Game = new Game();
            private GraphicsDeviceManager m_graphics;
            public string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SpriteObjTests_" + Guid.NewGuid().ToString("N"), "Walk_Spritesheet");

            public SheetFixture()
            {
                m_graphics = new GraphicsDeviceManager(Game);
                ((IGraphicsDeviceManager)m_graphics).CreateDevice();
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
                File.WriteAllText(Path + ".xml",
                    "<spritesheet><sprite name='T_SO_Walk_Sprite'>" +
                    "<frame x='0' y='0' width='4' height='4' anchorX='2' anchorY='4' label='Start' />" +
                    "<frame x='4' y='0' width='4' height='4' anchorX='1' anchorY='4' />" +
                    "<frame x='8' y='0' width='4' height='4' anchorX='2' anchorY='3' label='Hit'><bounds x='-3' y='-3' width='2' height='3' /></frame>" +
                    "<frame x='12' y='0' width='4' height='4' anchorX='0' anchorY='0' label='End'><hitbox type='Weapon' x='-6' y='1' width='3' height='2' /></frame>" +
                    "</sprite></spritesheet>");
                Texture2D texture = new Texture2D(Game.GraphicsDevice, 16, 4);
                using (FileStream stream = File.Create(Path + ".png")) { texture.SaveAsPng(stream, 16, 4); }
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

        public SpriteObjTests(SheetFixture fixture)
        {
            m_device = fixture.Game.GraphicsDevice;
        }

        // One frame's time at AnimationSpeed 0.1: the game's frame times differ a little from frame to frame, and the
        // same time twice in a row counts once (Update and Draw of one frame both advance).
        private static void NextFrame(SpriteObj obj, ref bool odd)
        {
            obj.AdvanceFrames((odd = !odd) ? 0.1001f : 0.1f);
        }

        [Fact]
        public void PlayAnimation_ByLabels_AdvancesAFrameEachAnimationSpeed_ThenStopsAtItsEndOrLoops()
        {
            SpriteObj obj = new SpriteObj("T_SO_Walk_Sprite");
            obj.AnimationSpeed = 0.1f;
            Assert.Equal((4, 1, false), (obj.TotalFrames, obj.CurrentFrame, obj.IsAnimating));

            obj.PlayAnimation("Start", "End");
            obj.AdvanceFrames(0.06f);
            Assert.Equal(1, obj.CurrentFrame);
            obj.AdvanceFrames(0.06f); // the same frame's second call
            Assert.Equal(1, obj.CurrentFrame);
            obj.AdvanceFrames(0.05f); // 0.11 s
            Assert.Equal(2, obj.CurrentFrame);

            bool odd = false;
            NextFrame(obj, ref odd);
            NextFrame(obj, ref odd);
            Assert.Equal(("End", true), (obj.CurrentLabel, obj.IsAnimating));
            NextFrame(obj, ref odd);
            NextFrame(obj, ref odd);
            Assert.Equal((4, false), (obj.CurrentFrame, obj.IsAnimating));

            obj.PlayAnimation("Hit", "End", true);
            int[] frames = new int[4];
            for (int i = 0; i < frames.Length; i++)
            {
                NextFrame(obj, ref odd);
                frames[i] = obj.CurrentFrame;
            }
            Assert.Equal(new[] { 4, 3, 4, 3 }, frames);
            Assert.True(obj.IsAnimating);
        }

        [Fact]
        public void Frames_TakeTheirAnchorsLabelsAndBoundsAroundTheAnchor()
        {
            SpriteObj obj = new SpriteObj("T_SO_Walk_Sprite");
            obj.Position = new Vector2(100, 50);

            Assert.Equal(3, obj.GetFrameFromLabel("Hit"));
            Assert.Equal(-1, obj.GetFrameFromLabel("Missing"));
            Assert.Throws<Exception>(() => obj.PlayAnimation("Start", "Missing"));

            obj.GoToFrame(2);
            Assert.Equal((new Vector2(1, 4), ""), (obj.SSAnchor, obj.CurrentLabel));
            Assert.Equal(new Rectangle(4, 0, 4, 4), obj.SpritesheetRect.ToRectangle());
            // without a bounds element, the frame's rectangle around its anchor
            Assert.Equal(new Rectangle(-1, -4, 4, 4), obj.Bounds.ToRectangle());
            // nor a frame whose hitboxes reach past it: grown to hold them (the physics sorts objects by their bounds)
            obj.GoToFrame(4);
            Assert.Equal(new Rectangle(-6, 0, 10, 4), obj.Bounds.ToRectangle());

            obj.GoToFrame(obj.GetFrameFromLabel("Hit"));
            Assert.Equal((new Vector2(2, 3), "Hit"), (obj.SSAnchor, obj.CurrentLabel));
            Assert.Equal(new Rectangle(97, 47, 2, 3), obj.AbsBounds.ToRectangle());
            obj.Flip = SpriteEffects.FlipHorizontally;
            obj.ScaleX = 2;
            Assert.Equal(new Rectangle(2, -3, 4, 3), obj.Bounds.ToRectangle());
        }

        [Fact]
        public void UnknownSprite_StaysBlankWithoutThrowing_AndAnUnknownChangeKeepsTheSpriteShown()
        {
            SpriteObj blank = new SpriteObj("T_SO_Nowhere_Sprite");
            blank.PlayAnimation(true);
            blank.AdvanceFrames(1f);
            Camera2D camera = new Camera2D(m_device, 100, 100);
            camera.Begin();
            blank.Draw(camera, 1f);
            camera.End();

            Assert.Null(blank.Sprite);
            Assert.Equal((0, 0), (blank.TotalFrames, blank.CurrentFrame));
            Assert.Equal(new Rectangle(0, 0, 0, 0), blank.Bounds.ToRectangle());

            SpriteObj shown = new SpriteObj("T_SO_Walk_Sprite");
            shown.GoToFrame(3);
            shown.ChangeSprite("T_SO_Nowhere_Sprite");
            Assert.Equal(("T_SO_Walk_Sprite", 3), (shown.spriteName, shown.CurrentFrame));
            Assert.NotNull(shown.Sprite);
        }

        // LogicSet's running set is static: LogicTests, which shares it, runs alone in its collection.
        private static LogicSet BuildAnimationSet(SpriteObj obj, PlayAnimationAction play)
        {
            LogicSet logicSet = new LogicSet("animation");
            logicSet.AddAction(play);
            logicSet.AddAction(new ChangePropertyAction(obj, "Opacity", 0.5f));
            return logicSet;
        }

        [Fact]
        public void PlayAnimationAction_WaitsUntilTheAnimationReachesItsEndLabel()
        {
            SpriteObj obj = new SpriteObj("T_SO_Walk_Sprite");
            obj.AnimationSpeed = 0.1f;
            LogicSet logicSet = BuildAnimationSet(obj, new PlayAnimationAction(obj, "Hit", "End"));

            logicSet.Execute();
            Assert.Equal(3, obj.CurrentFrame);
            obj.AdvanceFrames(0.1f);
            logicSet.Update(0.1f);
            Assert.Equal((4, 1f), (obj.CurrentFrame, obj.Opacity));

            obj.AdvanceFrames(0.1001f);
            logicSet.Update(0.1001f);
            Assert.Equal(0.5f, obj.Opacity);
            Assert.True(logicSet.isComplete);
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void PlayAnimationAction_NotToBeWaitedForOrLooping_CompletesAtOnce(bool loop, bool dontWait)
        {
            SpriteObj obj = new SpriteObj("T_SO_Walk_Sprite");
            LogicSet logicSet = BuildAnimationSet(obj, new PlayAnimationAction(obj, "Start", "End", loop, false, dontWait));

            logicSet.Execute();

            Assert.True(obj.IsAnimating);
            Assert.Equal(0.5f, obj.Opacity);
            Assert.True(logicSet.isComplete);
        }
    }

    // In its neighbours' collection: a collection of its own adds a test thread, and every test that makes a
    // GraphicsDevice must run on the thread that made MonoGame's first one.
    [Collection("SpriteLibrary")]
    public class DebugManagerTests
    {
        [Fact]
        public void Fps_IsTheFramesCountedOverEachSecondOfGameTime_WhateverTheGameSpeed()
        {
            DebugManager debug = new DebugManager(null, new PhysicsManager(), null, "DebugFont");

            for (int i = 0; i < 4; i++)
                debug.Update(0.5f, new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.25)));
            Assert.Equal(4, debug.fps);

            for (int i = 0; i < 63; i++)
                debug.Update(0.5f / 64, new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 64)));
            Assert.Equal(4, debug.fps);
            debug.Update(0.5f / 64, new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 64)));
            Assert.Equal(64, debug.fps);
        }
    }
}
