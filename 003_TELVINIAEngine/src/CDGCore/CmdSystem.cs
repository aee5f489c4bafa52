using System;
using System.Collections.Generic;

namespace CDGCore
{
    /// <summary>The console commands by name (any letter case); a command gets the rest of its console line.</summary>
    public static class CmdSystem
    {
        private static Dictionary<string, Action<string>> m_cmdDict = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase);

        public static void Initialize()
        {
            m_cmdDict.Clear();
        }

        public static void RegisterCmd(string name, Action<string> cmd)
        {
            m_cmdDict[name] = cmd;
        }

        /// <summary>Runs the command registered under name with its arguments; false if there is none.</summary>
        public static bool Execute(string name, string args)
        {
            Action<string> cmd;
            if (!m_cmdDict.TryGetValue(name, out cmd))
                return false;

            cmd(args);
            return true;
        }
    }
}
