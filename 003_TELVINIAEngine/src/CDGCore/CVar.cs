using System;
using System.Globalization;

namespace CDGCore
{
    /// <summary>
    /// A named console variable. Its value is a string read as a number or a bool; code may set any cvar, the console
    /// only those that are not read-only and, if the cvar lists value strings, only to one of them.
    /// </summary>
    public class CVar
    {
        private string m_name;
        private string m_value;
        private cvar_flags m_flags;
        private string m_description;
        private string[] m_valueStrings;

        public CVar(string name, string value, cvar_flags flags, string description, string valueStrings)
        {
            m_name = name;
            m_value = value;
            m_flags = flags;
            m_description = description;
            m_valueStrings = valueStrings.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        }

        public string Name { get { return m_name; } }
        public cvar_flags Flags { get { return m_flags; } }
        public string Description { get { return m_description; } }

        public string StringValue
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public float FloatValue
        {
            get
            {
                float value;
                return float.TryParse(m_value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
            }
            set { m_value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public int IntegerValue
        {
            get
            {
                int value;
                return int.TryParse(m_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int)FloatValue;
            }
            set { m_value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public bool BoolValue
        {
            get
            {
                bool value;
                return bool.TryParse(m_value, out value) ? value : FloatValue != 0f;
            }
            set { m_value = value ? "1" : "0"; }
        }

        /// <summary>True if the console may set the cvar to this value.</summary>
        public bool Accepts(string value)
        {
            return (m_flags & cvar_flags.CVAR_READONLY) == 0 && (m_valueStrings.Length == 0 || Array.IndexOf(m_valueStrings, value) >= 0);
        }
    }
}
