/*
 * Interval timer over an injectable clock. Construction and Reset record the current UTC time, and
 * IsExpired reports true once that time plus the interval has been reached.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Time;

namespace Aldevel.Search.Api.Proxy.Logger
{
    public class Timer : ITimer
    {
        private readonly TimeSpan m_Interval;
        private readonly IDateTime m_DateTime;
        private DateTime m_StartTime;

        public Timer(TimeSpan p_Interval)
            : this(p_Interval, new DateTimeWrapper())
        {
        }

        internal Timer(TimeSpan p_Interval, IDateTime p_DateTime)
        {
            Precondition.NotNull(p_Interval, () => p_Interval);
            Precondition.NotNull(p_DateTime, () => p_DateTime);

            m_Interval = p_Interval;
            m_DateTime = p_DateTime;
            Reset();
        }

        public bool IsExpired()
        {
            // The test is inclusive: with a 30-minute interval started at 10:00, a check at
            // exactly 10:30 already counts as expired.
            return m_DateTime.UtcNow >= m_DateTime.Add(m_StartTime, m_Interval);
        }

        public void Reset()
        {
            m_StartTime = m_DateTime.UtcNow;
        }
    }
}
