using System;
using System.Collections.Generic;

namespace CDGCore
{
    /// <summary>The console variables by name (any letter case).</summary>
    public static class CVarSystem
    {
        private static Dictionary<string, CVar> m_cvarDict = new Dictionary<string, CVar>(StringComparer.OrdinalIgnoreCase);

        public static void Initialize()
        {
            m_cvarDict.Clear();
        }

        /// <summary>
        /// The cvar of that name, made with these values if there is none yet. valueStrings lists, space-separated, the
        /// only values the console may give it ("" for any).
        /// </summary>
        public static CVar GetCVar(string name, string defaultValue, cvar_flags flags, string description, string valueStrings = "")
        {
            CVar cvar;
            if (!m_cvarDict.TryGetValue(name, out cvar))
            {
                cvar = new CVar(name, defaultValue, flags, description, valueStrings);
                m_cvarDict.Add(name, cvar);
            }
            return cvar;
        }

        /// <summary>The cvar of that name, or null.</summary>
        public static CVar Find(string name)
        {
            CVar cvar;
            m_cvarDict.TryGetValue(name, out cvar);
            return cvar;
        }

        #region Values (an unknown cvar reads as 0 and is made when set)

        public static bool GetCVarBool(string name)
        {
            CVar cvar = Find(name);
            return cvar != null && cvar.BoolValue;
        }

        public static int GetCVarInteger(string name)
        {
            CVar cvar = Find(name);
            return cvar != null ? cvar.IntegerValue : 0;
        }

        public static float GetCVarFloat(string name)
        {
            CVar cvar = Find(name);
            return cvar != null ? cvar.FloatValue : 0f;
        }

        public static void SetCVarBool(string name, bool value)
        {
            GetCVar(name, "0", 0, "").BoolValue = value;
        }

        public static void SetCVarInteger(string name, int value)
        {
            GetCVar(name, "0", 0, "").IntegerValue = value;
        }

        public static void SetCVarFloat(string name, float value)
        {
            GetCVar(name, "0", 0, "").FloatValue = value;
        }

        #endregion
    }
}
