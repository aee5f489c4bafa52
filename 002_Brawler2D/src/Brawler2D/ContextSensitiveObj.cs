/*
 * Holds intro and outro timings, two method names with their target objects, and a player for one
 * context interaction. Each instance registers itself under a ushort id in a static table so it
 * can be found with Get. NetReset snapshots the table and id counter the first time it is called
 * and restores them on every call.
 */
using System.Collections.Generic;
using JalmeVik;

namespace Brawler2D
{
    public class ContextSensitiveObj : IDisposableObj
    {
        static Dictionary<ushort, ContextSensitiveObj> n_dict = new Dictionary<ushort, ContextSensitiveObj>();
        static ushort g_id = 0;
        public static ushort g_id_zero = 0;
        static Dictionary<ushort, ContextSensitiveObj> n_dict_zero = null;
        public ushort n_id;

        /// <summary>
        /// g_id++ wraps to 0 after 65535, and assigning n_dict[n_id] replaces any older entry that
        /// has the same id.
        /// </summary>
        private void NetConstructor() { n_id = g_id++; n_dict[n_id] = this; }
        public static void NetReset() {
            // The first call saves a shallow copy and the counter as a baseline. Every call then
            // rewinds to that baseline, dropping objects registered later and reusing their ids.
            if (n_dict_zero == null) { n_dict_zero = BlitNet.ShallowCopy(n_dict); g_id_zero = g_id; }  g_id = g_id_zero;
            n_dict = BlitNet.ShallowCopy(n_dict_zero); }
        /// <summary>
        /// Returns null both for an unknown id and for an instance that has been disposed.
        /// </summary>
        public static ContextSensitiveObj Get(ushort id) { ContextSensitiveObj csObj = null; if (n_dict.TryGetValue(id, out csObj) && csObj.IsDisposed == false) { return csObj; } return null; }

        public float introDuration { get; set; }
        public float outtroDuration { get; set; }
        public bool useGetItemAnimation { get; set; }

        public string method1Name { get; set; }
        public string method2Name { get; set; }

        public object methodObject1 { get; set; }
        public object methodObject2 { get; set; }

        public PlayerObj contextPlayer { get; set; }

        public bool reset;

        bool m_isDisposed;
        public bool IsDisposed { get { return m_isDisposed; } }

        public ContextSensitiveObj() { NetConstructor(); }

        public void Dispose()
        {
            if (IsDisposed == false)
            {
                methodObject1 = null; methodObject2 = null; contextPlayer = null;

                m_isDisposed = true;

                // Removes the entry only if it still points to this instance, so a newer object
                // that reused the id stays registered.
                if (n_dict.ContainsKey(n_id) && ReferenceEquals(n_dict[n_id], this)) { n_dict.Remove(n_id); }
            }
        }
    }
}
