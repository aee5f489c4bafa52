/*
 * Bundles five networking settings into public fields that any code can change, filled by the
 * single constructor.
 */
using Brawler2D;

namespace Brawler2D
{
    public class NetworkData
    {
        public string profile;
        public string messageClassName;
        public int numTxMessages;
        public float priority;
        public int updateInterval;

        /// <summary>
        /// Copies each argument into the matching field as given, with no checks, so null strings
        /// and zero or negative numbers are stored as they are.
        /// </summary>
        public NetworkData(string profile, string messageClassName, int numTxMessages, float priority, int updateInterval)
        {
            this.profile = profile;
            this.messageClassName = messageClassName;
            this.numTxMessages = numTxMessages;
            this.priority = priority;
            this.updateInterval = updateInterval;
        }
    }
}
