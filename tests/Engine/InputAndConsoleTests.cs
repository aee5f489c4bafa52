using System;
using System.IO;
using System.Linq;
using CDGCore;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Engine
{
    // Input reaches the InputManager as Recording.cs feeds it in a replay: each Update reads the devices (none here)
    // and Replay then gives that update's input in the layout that Record writes.
    [CollectionDefinition("InputAndConsole", DisableParallelization = true)]
    [Collection("InputAndConsole")]
    public class InputAndConsoleTests : IDisposable
    {
        private Game m_game = new Game();
        private InputManager m_input;

        public InputAndConsoleTests()
        {
            m_input = new InputManager(4, m_game.Services, m_game.Window);
        }

        public void Dispose()
        {
            m_game.Dispose();
        }

        // Keys held and the left stick of gamepad 1 (gamepads 2 to 4 disconnected), with the mouse at rest.
        private static byte[] Frame(Vector2 leftStick, params Keys[] keys)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write((byte)keys.Length);
            foreach (Keys key in keys)
            {
                writer.Write((byte)key);
            }
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            writer.Write((byte)0);
            writer.Write(true);
            foreach (float value in new[] { leftStick.X, leftStick.Y, 0f, 0f, 0f, 0f })
            {
                writer.Write(value);
            }
            writer.Write(0u);
            writer.Write(false);
            writer.Write(false);
            writer.Write(false);
            return stream.ToArray();
        }

        private void Step(byte[] frame)
        {
            m_input.Update(0f);
            m_input.Replay(new BinaryReader(new MemoryStream(frame)));
        }

        private static Vector2 Stick(float degrees)
        {
            return new Vector2((float)Math.Cos(MathHelper.ToRadians(degrees)), (float)Math.Sin(MathHelper.ToRadians(degrees)));
        }

        [Fact]
        public void KeyIsJustPressedOnlyInTheUpdateThatPressesIt()
        {
            Step(Frame(Vector2.Zero, Keys.A));
            Assert.True(m_input.KeyJustPressed(Keys.A));
            Assert.Equal(new[] { Keys.A }, m_input.KeysJustPressedArray());

            Step(Frame(Vector2.Zero, Keys.A));
            Assert.True(m_input.KeyPressed(Keys.A));
            Assert.False(m_input.KeyJustPressed(Keys.A));
            Assert.Equal(new[] { Keys.None }, m_input.KeysJustPressedArray());
        }

        [Fact]
        public void RecordWritesTheUpdateThatReplayRead()
        {
            byte[] frame = Frame(new Vector2(0.5f, -0.25f), Keys.Space, Keys.Left);
            Step(frame);

            MemoryStream recorded = new MemoryStream();
            m_input.Record(new BinaryWriter(recorded));
            Assert.Equal(frame, recorded.ToArray());
        }

        [Fact]
        public void DeadzoneRestsASmallStickTiltAndPassesALargeOne()
        {
            m_input.SetDeadzone(1, 0.2f);

            Step(Frame(new Vector2(0.1f, 0.1f)));
            Assert.Equal(Vector2.Zero, m_input.GetGamepadState(1).ThumbSticks.Left);
            Assert.False(m_input.AnyButtonJustPressed(PlayerIndex.One));

            Step(Frame(new Vector2(0.5f, 0f)));
            Assert.Equal(new Vector2(0.5f, 0f), m_input.GetGamepadState(1).ThumbSticks.Left);
            Assert.True(m_input.ButtonJustPressed(Buttons.LeftThumbstickRight, 1));
            Assert.Equal((sbyte)1, m_input.ButtonJustPressed(Buttons.LeftThumbstickRight));
        }

        [Fact]
        public void AngleHysteresisKeepsTheStickDirectionPastTheEdgeUntilHalfOfItIsCrossed()
        {
            m_input.SetAngleHysteresis(1, 30f);

            Step(Frame(Stick(10f)));
            Assert.True(m_input.ButtonPressed(Buttons.LeftThumbstickRight, 1));

            Step(Frame(Stick(55f)));
            Assert.True(m_input.ButtonPressed(Buttons.LeftThumbstickRight, 1));
            Assert.False(m_input.ButtonPressed(Buttons.LeftThumbstickUp, 1));

            Step(Frame(Stick(65f)));
            Assert.Equal(new[] { Buttons.LeftThumbstickUp }, m_input.ButtonsJustPressedArray(PlayerIndex.One));
        }

        #region Console

        // Opens a console (that draws nothing here) with the tilde key and types each line, then Enter, pressing and
        // releasing a key at a time.
        private CDConsole TypeOnConsole(params string[] lines)
        {
            CDConsole console = new CDConsole(m_input, null, "DebugFont");
            foreach (Keys[] keys in new[] { new[] { Keys.OemTilde } }.Concat(lines.SelectMany(line => (line + "\n").Select(KeysOf))))
            {
                Step(Frame(Vector2.Zero, keys));
                console.Update(0f);
                Step(Frame(Vector2.Zero));
                console.Update(0f);
            }
            return console;
        }

        private static Keys[] KeysOf(char c)
        {
            switch (c)
            {
                case '\n': return new[] { Keys.Enter };
                case ' ': return new[] { Keys.Space };
                case '_': return new[] { Keys.LeftShift, Keys.OemMinus };
                default: return new[] { char.IsDigit(c) ? Keys.D0 + (c - '0') : Keys.A + (c - 'a') };
            }
        }

        [Fact]
        public void ConsoleLineRunsTheCommandRegisteredUnderItsFirstWordWithTheRest()
        {
            CmdSystem.Initialize();
            string quitArgs = null;
            CmdSystem.RegisterCmd("quit", args => quitArgs = args);

            CDConsole console = TypeOnConsole("quit now");

            Assert.True(console.isActive);
            Assert.Equal("now", quitArgs);
        }

        [Fact]
        public void ConsoleLineSetsTheCVarUnlessItIsReadOnly()
        {
            CmdSystem.Initialize();
            CVarSystem.Initialize();
            CVar maxFps = CVarSystem.GetCVar("sv_maxfps", "60", cvar_flags.CVAR_SYSTEM, "Maximum simulation frames per second.");
            CVar guid = CVarSystem.GetCVar("sys_guid", "1", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_READONLY, "GUID of the next GameObj that will be created.", "");

            TypeOnConsole("sv_maxfps 30", "sys_guid 7");

            Assert.Equal(30, CVarSystem.GetCVarInteger("sv_maxfps"));
            Assert.Same(maxFps, CVarSystem.Find("sv_maxfps"));
            Assert.Equal(1, guid.IntegerValue);
        }

        #endregion
    }
}
