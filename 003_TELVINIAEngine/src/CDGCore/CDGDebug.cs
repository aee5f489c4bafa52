using System;

namespace CDGCore
{
    public static class CDGDebug
    {
        private static CVar m_assertThrows;

        public static void Initialize()
        {
            m_assertThrows = CVarSystem.GetCVar("debug_assert_throws", "1", cvar_flags.CVAR_SYSTEM, "1: a failed assertion throws; 0: it is only logged.");
        }

        /// <summary>Logs the message when the condition is false, then throws unless debug_assert_throws is 0.</summary>
        public static void Assert(bool condition, string message)
        {
            if (condition)
                return;

            CDConsole.Log("Assertion failed: " + message);
            if (m_assertThrows == null || m_assertThrows.BoolValue)
                throw new InvalidOperationException(message);
        }

        /// <summary>A debug print: it reaches the console only while display_prints is on, so that replies stay readable.</summary>
        public static void Log(string message)
        {
            if (CVarSystem.GetCVarBool("display_prints"))
                CDConsole.Log(message);
        }
    }
}
