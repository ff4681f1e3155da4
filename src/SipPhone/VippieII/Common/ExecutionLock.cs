namespace SipPhone.VippieII.Common
{
    /// <summary>
    /// The call watchdog's count for one call: each check that finds the call gone from the engine
    /// uses up one attempt, and once all are used the call is taken for ended.
    /// </summary>
    internal class ExecutionLock
    {
        private const int MaxAttempts = 3;

        private readonly string key;
        private int attemptsLeft = MaxAttempts;

        public ExecutionLock(string key)
        {
            this.key = key;
        }

        /// <summary>Counts one check that did not find the call.</summary>
        public void reset()
        {
            if (attemptsLeft > 0)
                attemptsLeft--;
        }

        /// <summary>True while the call may still come back; false once every attempt is used.</summary>
        public bool isTimeout()
        {
            return attemptsLeft > 0;
        }

        public int getMaxAttemptsCnt()
        {
            return MaxAttempts;
        }

        public override string ToString()
        {
            return key + ": " + attemptsLeft + "/" + MaxAttempts;
        }
    }
}
