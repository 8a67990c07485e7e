/*
 * Wraps DateTime addition and the current UTC time behind IDateTime.
 */
using System;

namespace Aldevel.Framework.Time
{
    public class DateTimeWrapper : IDateTime
    {
        public DateTime Add(DateTime p_DateTime, TimeSpan p_Interval)
        {
            return p_DateTime.Add(p_Interval);
        }

        public DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
