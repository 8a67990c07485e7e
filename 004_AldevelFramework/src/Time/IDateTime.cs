/*
 * Abstracts the clock: the current UTC time and adding an interval to a date.
 */
using System;

namespace Aldevel.Framework.Time
{
  public interface IDateTime
  {
    DateTime UtcNow { get; }

    DateTime Add(DateTime p_DateTime, TimeSpan p_Interval);
  }
}
