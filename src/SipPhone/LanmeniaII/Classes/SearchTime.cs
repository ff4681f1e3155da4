namespace SipPhone.LanmeniaII.Classes
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The time of the last key press in each searchable list, so that a list is searched again only once the
    /// user has paused typing.
    /// </summary>
    public static class SearchTime
    {
        public enum ListType
        {
            VoiceMail
        }

        /// <summary>The pause after a key press from which the next key starts a new search.</summary>
        private static readonly TimeSpan pauseBetweenKeys = TimeSpan.FromMilliseconds(500);

        private static readonly Dictionary<ListType, DateTime> lastKeyTimes = new Dictionary<ListType, DateTime>();

        /// <summary>
        /// Notes a key press in the list and tells whether the pause since the list's last key press was long
        /// enough; the first key press in a list always is.
        /// </summary>
        public static bool TimeBetweenKeys(ListType listType)
        {
            lock (lastKeyTimes)
            {
                DateTime now = DateTime.UtcNow;
                DateTime lastKeyTime;
                bool paused = !lastKeyTimes.TryGetValue(listType, out lastKeyTime) || now - lastKeyTime >= pauseBetweenKeys;
                lastKeyTimes[listType] = now;
                return paused;
            }
        }
    }
}
