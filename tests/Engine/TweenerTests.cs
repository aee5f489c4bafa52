using System;
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using Xunit;

namespace Tests.Engine
{
    // Tween is static: its tests run alone, after the parallel ones.
    [CollectionDefinition("Tween", DisableParallelization = true)]
    [Collection("Tween")]
    public class TweenerTests
    {
        public class ThingBase
        {
            public int Calls;
            public string LastArgs;

            private void Note(string text, int count = 1)
            {
                Calls += count;
                LastArgs = text;
            }
        }

        public class Thing : ThingBase
        {
            public static float StaticValue;
            public static int StaticCalls;
            public float X { get; set; }
            public float Y { get; set; }
            public float Rotation { get; set; }
            public int Gold { get; set; }
            public float field;

            public void Hit() { Calls++; }

            public static void CountStatic(int count) { StaticCalls += count; }
        }

        public TweenerTests()
        {
            Tween.StopAll(false);
            Tween.ResumeAll();
            Tween.Update(0);
        }

        [Fact]
        public void ToFollowsItsEasingAndEndsExactlyOnEveryMemberKind()
        {
            Thing thing = new Thing { X = 10 };
            Thing.StaticValue = 0;
            Tween.To(thing, 1, Quad.EaseOut, "X", 110, "Gold", 50, "field", -4);
            Tween.To(typeof(Thing), 1, Tween.EaseNone, "StaticValue", 8);

            Tween.Update(0.5f);
            Assert.Equal(Quad.EaseOut(0.5f, 10, 100, 1), thing.X, 4);
            Assert.Equal(38, thing.Gold);
            Assert.Equal(4, Thing.StaticValue, 4);

            Tween.Update(0.7f);
            Assert.Equal(110, thing.X);
            Assert.Equal(50, thing.Gold);
            Assert.Equal(-4, thing.field);
            Assert.Equal(8, Thing.StaticValue);
        }

        [Fact]
        public void DelayWaitsAndTheStartValueIsTakenWhenTheTweenStarts()
        {
            Thing thing = new Thing();
            Tween.To(thing, 1, Tween.EaseNone, "delay", 0.5f, "X", 100);

            Tween.Update(0.4f);
            Assert.Equal(0, thing.X);
            thing.X = 50;
            Tween.Update(0.6f);
            Assert.Equal(75, thing.X, 3);
        }

        [Fact]
        public void ByAddsToTheValueAtItsStartSoChainedNudgesReturnHome()
        {
            Thing thing = new Thing { X = 20 };
            Tween.By(thing, 0.1f, Quad.EaseInOut, "X", -5);
            Tween.By(thing, 0.1f, Quad.EaseInOut, "delay", 0.1f, "X", 5);

            Tween.Update(0.1f);
            Assert.Equal(15, thing.X);
            Tween.Update(0.2f);
            Assert.Equal(20, thing.X);
        }

        [Fact]
        public void EndHandlerRunsOnceAndStopRunsItOnlyWhenJumpingToTheEnd()
        {
            Thing done = new Thing();
            Tween.To(new Thing(), 0.2f, Tween.EaseNone, "X", 1);
            Tween.AddEndHandlerToLastTween(done, "Hit");
            for (int i = 0; i < 5; i++)
                Tween.Update(0.1f);
            Assert.Equal(1, done.Calls);

            Thing jumped = new Thing();
            Tween.To(jumped, 1, Tween.EaseNone, "delay", 1, "X", 30);
            Tween.AddEndHandlerToLastTween(done, "Hit");
            Thing dropped = new Thing();
            Tween.To(dropped, 1, Tween.EaseNone, "X", 30);
            Tween.AddEndHandlerToLastTween(done, "Hit");

            Tween.StopAllContaining(jumped, true);
            Tween.StopAllContaining(dropped, false);
            Tween.Update(2);
            Assert.Equal(30, jumped.X);
            Assert.Equal(0, dropped.X);
            Assert.Equal(2, done.Calls);

            Thing called = new Thing();
            Tween.RunFunction(0.5f, called, "Hit");
            Tween.AddEndHandlerToLastTween(done, "Hit");
            Tween.Update(0.5f);
            Tween.Update(0.5f);
            Assert.Equal(1, called.Calls);
            Assert.Equal(3, done.Calls);
        }

        [Fact]
        public void StopActsOnlyOnTheObjectAndTheIdAsked()
        {
            Thing a = new Thing(), b = new Thing();
            Tween.To(a, 1, Tween.EaseNone, "X", 10);
            Tween.To(a, 1, Tween.EaseNone, "Y", 10).ID = "DoNotStop";
            Tween.To(b, 1, Tween.EaseNone, "X", 10).ID = "Other";
            Tween.To(typeof(Thing), 1, Tween.EaseNone, "StaticValue", 10).ID = "Scale";

            Tween.StopAllContainingDifferentID(a, "DoNotStop", false);
            Tween.StopAllContaining(b, "NotThisOne");
            Tween.StopAllContaining_Type(typeof(Thing), "Scale");
            Thing.StaticValue = 0;
            Tween.Update(1);

            Assert.Equal(0, a.X);
            Assert.Equal(10, a.Y);
            Assert.Equal(10, b.X);
            Assert.Equal(0, Thing.StaticValue);
        }

        [Fact]
        public void PauseHoldsOnlyTheTweensItNamesUntilResumed()
        {
            Thing a = new Thing(), b = new Thing();
            Tween.To(a, 1, Tween.EaseNone, "X", 10);
            Tween.To(b, 1, Tween.EaseNone, "X", 10);
            Tween.PauseAllContaining(a);
            Tween.Update(0.5f);
            Assert.Equal(0, a.X);
            Assert.Equal(5, b.X, 3);

            Tween.PauseAll();
            Thing c = new Thing();
            Tween.To(c, 1, Tween.EaseNone, "X", 10);
            Tween.RunFunction(0, c, "Hit").PauseTween();
            Tween.Update(0.5f);
            Assert.Equal(5, b.X, 3);
            Assert.Equal(5, c.X, 3);
            Assert.Equal(0, c.Calls);

            Tween.ResumeAllContaining(a);
            Tween.Update(1);
            Assert.Equal(10, a.X);
            Assert.Equal(5, b.X, 3);
            Tween.ResumeAll();
            Tween.Update(1);
            Assert.Equal(10, b.X);
            Assert.Equal(1, c.Calls);
        }

        [Fact]
        public void RunFunctionCallsAfterItsDelayPrivateBaseMethodsStaticsAndDefaults()
        {
            Thing thing = new Thing();
            Tween.RunFunction(0.5f, thing, "Note", "first", 2);
            Tween.Update(0.4f);
            Assert.Equal(0, thing.Calls);
            Tween.Update(0.1f);
            Assert.Equal(2, thing.Calls);
            Assert.Equal("first", thing.LastArgs);

            Tween.RunFunction(0, thing, "Note", new object[] { "second" });
            Thing.StaticCalls = 0;
            Tween.RunFunction_Type(0, typeof(Thing), "CountStatic", 4);
            Tween.Update(0);
            Assert.Equal(3, thing.Calls);
            Assert.Equal("second", thing.LastArgs);
            Assert.Equal(4, Thing.StaticCalls);
        }

        [Fact]
        public void BezierFollowsTheCurveThroughItsEndPointAndByIsRelative()
        {
            Thing to = new Thing { X = 0, Y = 0 };
            Tween.BezierTo(to, 1, false, new Vector2(50, 100), new Vector2(100, 0));
            Thing by = new Thing { X = 10, Y = 10 };
            Tween.BezierBy(by, 1, true, "delay", 0.5f, new Vector2(50, 100), new Vector2(100, 0));

            Tween.Update(0.5f);
            Assert.Equal(new Vector2(50, 50), new Vector2(to.X, to.Y));
            Assert.Equal(10, by.X);
            Assert.Equal(MathHelper.ToDegrees((float)Math.Atan2(100, 50)), by.Rotation, 3);
            Tween.Update(0.5f);
            Assert.Equal(new Vector2(100, 0), new Vector2(to.X, to.Y));
            Assert.Equal(new Vector2(60, 60), new Vector2(by.X, by.Y));
            Assert.Equal(0, by.Rotation, 3);
            Tween.Update(0.5f);
            Assert.Equal(new Vector2(110, 10), new Vector2(by.X, by.Y));
        }

        [Fact]
        public void EveryEaseRunsFromBeginToBeginPlusChangeAndBackOvershootsBySize()
        {
            Easing[] eases =
            {
                Tween.EaseNone, Linear.EaseIn, Linear.EaseOut, Quad.EaseIn, Quad.EaseOut, Quad.EaseInOut,
                Cubic.EaseIn, Cubic.EaseOut, Cubic.EaseInOut, Quart.EaseIn, Quart.EaseOut, Quint.EaseIn,
                Quint.EaseOut, Quint.EaseInOut, Expo.EaseIn, Expo.EaseOut, Bounce.EaseIn, Bounce.EaseOut,
                Back.EaseIn, Back.EaseOut, Back.EaseInOut, Back.EaseInSmall, Back.EaseOutSmall, Back.EaseInLarge,
                Back.EaseOutLarge, Back.EaseInOutLarge,
            };
            foreach (Easing ease in eases)
            {
                Assert.Equal(3, ease(0, 3, 10, 2), 3);
                Assert.Equal(13, ease(2, 3, 10, 2), 3);
            }

            Assert.True(Quad.EaseIn(0.5f, 0, 1, 1) < 0.5f && Quad.EaseOut(0.5f, 0, 1, 1) > 0.5f);
            float small = Back.EaseOutSmall(0.8f, 0, 1, 1), normal = Back.EaseOut(0.8f, 0, 1, 1), large = Back.EaseOutLarge(0.8f, 0, 1, 1);
            Assert.True(1 < small && small < normal && normal < large);
            Assert.True(Back.EaseIn(0.2f, 0, 1, 1) < 0);
        }
    }
}
