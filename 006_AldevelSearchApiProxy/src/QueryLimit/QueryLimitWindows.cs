/*
 * Groups the rate windows that every query must pass, with one shared instance for queries and
 * another for query suggestions. EnsureLimitsCreated fills the list once, from the values of the
 * first call. IncrementAndValidate then asks each window in order for a slot and throws
 * QueryLimitException at the first refusal; windows earlier in the list keep the slot they took.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aldevel.Framework.CNL;

namespace Aldevel.Search.Api.Proxy.QueryLimit
{
    public class QueryLimitWindows
    {
        internal const int SECONDS_IN_WINDOW_1 = 1;
        internal const int SECONDS_IN_WINDOW_2 = 60;
        internal const int SECONDS_IN_WINDOW_3 = 300;

        internal IList<QueryLimitWindow> Windows { get; private set; }

        /// <summary>
        /// volatile, so the double-checked creation below hands other threads a fully built
        /// instance.
        /// </summary>
        private static volatile QueryLimitWindows s_QueryInstance;
        private static volatile QueryLimitWindows s_QuerySuggestionsInstance;
        /// <summary>
        /// One lock guards the creation of both shared instances.
        /// </summary>
        private static readonly object s_Lock = new object();

        public QueryLimitWindows()
        {
            Windows = new List<QueryLimitWindow>();
        }

        public static QueryLimitWindows CreateOrReuse()
        {
            if (s_QueryInstance == null)
            {
                lock (s_Lock)
                {
                    if (s_QueryInstance == null)
                    {
                        s_QueryInstance = new QueryLimitWindows();
                    }
                }
            }

            return s_QueryInstance;
        }

        public static QueryLimitWindows CreateOrReuseForQuerySuggestions()
        {
            if (s_QuerySuggestionsInstance == null)
            {
                lock (s_Lock)
                {
                    if (s_QuerySuggestionsInstance == null)
                    {
                        s_QuerySuggestionsInstance = new QueryLimitWindows();
                    }
                }
            }

            return s_QuerySuggestionsInstance;
        }

        /// <summary>
        /// Synchronized locks on this instance, so concurrent first calls cannot both fill the
        /// list; later calls with other values change nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void EnsureLimitsCreated(int p_QueryRateLimit, TimeSpan p_MaximumQueryRateLimitLatency)
        {
            if (Windows.Count == 0)
            {
                Precondition.IsTrue(p_QueryRateLimit > 0, "p_QueryRateLimit must be greater than 0.");

                AddLimit(p_QueryRateLimit, TimeSpan.FromSeconds(SECONDS_IN_WINDOW_1), p_MaximumQueryRateLimitLatency);

                // The longer windows are added only when waiting is disabled. Example: a rate of
                // 10 gives 10 per 1 s, 10 / 2 * 60 = 300 per 60 s and 10 / 4 * 300 = 600 per 300
                // s. Integer division makes a rate of 3 give 60 per minute and no 5-minute window.
                if (p_MaximumQueryRateLimitLatency == TimeSpan.Zero && p_QueryRateLimit >= 2)
                {
                    AddLimit((p_QueryRateLimit / 2 * SECONDS_IN_WINDOW_2), TimeSpan.FromSeconds(SECONDS_IN_WINDOW_2), p_MaximumQueryRateLimitLatency);

                    if (p_QueryRateLimit >= 4)
                    {
                        AddLimit((p_QueryRateLimit / 4 * SECONDS_IN_WINDOW_3), TimeSpan.FromSeconds(SECONDS_IN_WINDOW_3), p_MaximumQueryRateLimitLatency);
                    }
                }
            }
        }

        public void IncrementAndValidate()
        {
            foreach (QueryLimitWindow window in Windows)
            {
                if (!window.TryIncrement())
                {
                    throw new QueryLimitException("Limit of query reached.");
                }
            }
        }

        private void AddLimit(int p_NumberOfQueryLimit, TimeSpan p_Duration, TimeSpan p_MaximumQueryRateLimitLatency)
        {
            Windows.Add(new QueryLimitWindow(p_NumberOfQueryLimit, p_Duration, p_MaximumQueryRateLimitLatency));
        }
    }
}
