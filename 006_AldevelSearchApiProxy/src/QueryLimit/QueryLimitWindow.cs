/*
 * A fixed time window that admits at most NumberOfQueryLimit queries before it restarts.
 * TryIncrement first restarts the window if it has run past Duration, then tries to take a slot.
 * If no slot is free and MaximumQueryRateLimitLatency is positive, it may sleep until the window
 * ends and retry, and it stops once that budget is used up. A refusal logs a warning only once per
 * unbroken run of full windows.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.Search.Api.Proxy.QueryLimit
{
    public class QueryLimitWindow
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so slot counting is serialized across every window of every instance.
        /// </summary>
        private static readonly object s_Lock = new object();
        private bool m_HasLoggedWarning;

        public QueryLimitWindow(int p_NumberOfQueryLimit, TimeSpan p_Duration, TimeSpan p_MaximumQueryRateLimitLatency)
        {
            Precondition.IsTrue(p_NumberOfQueryLimit > 0, "p_NumberOfQueryLimit must be greater than 0.");

            NumberOfQueryLimit = p_NumberOfQueryLimit;
            Duration = p_Duration;
            MaximumQueryRateLimitLatency = p_MaximumQueryRateLimitLatency;
            // MinValue marks a window that has never started; the first TryIncrement opens it.
            StartTime = DateTime.MinValue;
        }

        internal DateTime StartTime { get; private set; }
        internal int QueryCount { get; private set; }
        public int NumberOfQueryLimit { get; set; }
        public TimeSpan Duration { get; set; }
        public TimeSpan MaximumQueryRateLimitLatency { get; set; }

        public bool TryIncrement()
        {
            Stopwatch validationStart = Stopwatch.StartNew();
            ResetWindowIfExpired();
            bool wasIncremented = IncrementIfPossible();

            // With a zero latency budget the loop never runs, and a full window refuses at once.
            while (ShouldWait(wasIncremented, validationStart))
            {
                TimeSpan timeUntilWindowEnd = StartTime + Duration - DateTime.UtcNow;
                // Clamped to at least 1 ms, so a window that has just ended still gives a positive
                // sleep.
                timeUntilWindowEnd = timeUntilWindowEnd < TimeSpan.FromMilliseconds(1)
                    ? TimeSpan.FromMilliseconds(1)
                    : timeUntilWindowEnd;

                // Example: with a 500 ms budget, 100 ms already spent and 300 ms left in the
                // window, 400 ms is under 500 ms, so it sleeps 300 ms, restarts the window and
                // retries.
                if (validationStart.Elapsed + timeUntilWindowEnd < MaximumQueryRateLimitLatency)
                {
                    Thread.Sleep(timeUntilWindowEnd);
                    ResetWindowIfExpired();
                    wasIncremented = IncrementIfPossible();
                }
            }

            if (!wasIncremented && !m_HasLoggedWarning)
            {
                m_HasLoggedWarning = true;
                // reduce lock scope : log outside lock.
                s_Logger.Warn(string.Format("Limit of query reached. ({0}/{1} in {2} window ending at {3:HH:mm:ss})",
                    QueryCount, NumberOfQueryLimit, Duration, StartTime + Duration));
            }

            return wasIncremented;
        }

        private bool ShouldWait(bool p_WasIncremented, Stopwatch p_ValidationStart)
        {
            // All three must hold: waiting is enabled, no slot has been taken yet, and some budget
            // time is left.
            return MaximumQueryRateLimitLatency > TimeSpan.Zero &&
                   !p_WasIncremented &&
                   p_ValidationStart.Elapsed < MaximumQueryRateLimitLatency;
        }

        private void ResetWindowIfExpired()
        {
            // The comparison is strict, so a 1 s window started at 10:00:00.000 is still current
            // at 10:00:01.000 and restarts only after that.
            if (StartTime == DateTime.MinValue || DateTime.UtcNow - StartTime > Duration)
            {
                // A window that ended at its limit keeps the warning flag set, so back-to-back
                // full windows log a single warning.
                if (QueryCount < NumberOfQueryLimit)
                {
                    m_HasLoggedWarning = false;
                }
                StartTime = DateTime.UtcNow;
                QueryCount = 0;
            }
        }

        private bool IncrementIfPossible()
        {
            bool wasIncremented = false;
            lock (s_Lock)
            {
                if (QueryCount < NumberOfQueryLimit)
                {
                    QueryCount++;
                    wasIncremented = true;
                    // Debug trace on every fifth admitted query: 5, 10, 15 and so on.
                    if (QueryCount % 5 == 0)
                    {
                        s_Logger.Debug(string.Format("QueryCount for window ({0}): {1}/{2} end at {3:HH:mm:ss}",
                            Duration, QueryCount, NumberOfQueryLimit,
                            StartTime + Duration));
                    }
                }
            }

            return wasIncremented;
        }
    }
}
