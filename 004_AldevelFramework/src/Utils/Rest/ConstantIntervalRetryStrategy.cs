/*
 * Fixed-delay retry policy. Every allowed retry waits the same Interval, and retries are allowed
 * only for numbers 0 through NumberOfRetry minus 1.
 */
using System;

namespace Aldevel.Framework.Utils.Rest
{
    public class ConstantIntervalRetryStrategy : IRetryStrategy
    {
        #region P U B L I C  P R O P E R T I E S

        public int NumberOfRetry { get; set; }

        public TimeSpan Interval { get; set; }
        
        #endregion

        #region P U B L I C  M E T H O D S

        public bool TryGetNextRetryDelay(int p_RetryNumber, out TimeSpan p_NextRetryDelay)
        {
            p_NextRetryDelay = Interval;

            // With NumberOfRetry 3, retries 0, 1 and 2 are allowed; zero or a negative value
            // allows none.
            return p_RetryNumber >= 0 && p_RetryNumber < NumberOfRetry;
        }

        #endregion
    }
}
