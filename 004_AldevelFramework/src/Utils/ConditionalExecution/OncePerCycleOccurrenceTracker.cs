using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Time;

namespace Aldevel.Framework.Utils.ConditionalExecution
{
  /// <summary>
  /// Tracker used to makes sure an occurrence can only occur once per cycle.
  /// </summary>
  /// <seealso cref="IOccurrenceTracker" />
  /// <example>
  /// This can be used to execute at most once every 30 minutes (or custom) even though it gets called more than once per 30 minutes.
  /// </example>
  internal class OncePerCycleOccurrenceTracker : IOccurrenceTracker
  {
    /// <summary>
    /// Allows at most one occurrence per cycle; state is not synchronized between threads.
    /// </summary>
    private readonly TimeSpan m_CycleDuration;
    private readonly IDateTime m_DateTime;

    /// <summary>
    /// Initializes a new instance of the <see cref="OncePerCycleOccurrenceTracker"/> class.
    /// </summary>
    /// <param name="p_CycleDuration">Duration of the cycle (30 minutes in the example).</param>
    public OncePerCycleOccurrenceTracker(TimeSpan p_CycleDuration) : this(p_CycleDuration, new DateTimeWrapper())
    {
    }

    /// <summary>
    /// Starting at MinValue makes the first call always occur, as does the first after Reset.
    /// </summary>
    private DateTime m_LastOccurrence = DateTime.MinValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="OncePerCycleOccurrenceTracker"/> class.
    /// </summary>
    /// <param name="p_CycleDuration">Duration of the cycle (30 minutes in the example).</param>
    /// <param name="p_DateTime">The <see cref="IDateTime"/> wrapper implementation.</param>
    internal OncePerCycleOccurrenceTracker(TimeSpan p_CycleDuration, IDateTime p_DateTime)
    {
      Precondition.NotNull(p_DateTime, "p_DateTime");

      m_CycleDuration = p_CycleDuration;
      m_DateTime = p_DateTime;
    }

    /// <summary>
    /// Method indicating whether or not the occurrence (wrapped action execution) should occur.
    /// </summary>
    public bool ShouldOccur()
    {
      // With a 30 minute cycle and a last occurrence at 10:00, calls occur again from 10:30.
      if (m_DateTime.UtcNow - m_CycleDuration >= m_LastOccurrence)
      {
        // UtcNow is read a second time, so the stored time can be slightly after the one compared.
        m_LastOccurrence = m_DateTime.UtcNow;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Reset the tracker in order to accept a next occurrence.
    /// </summary>
    public void Reset()
    {
      m_LastOccurrence = DateTime.MinValue;
    }
  }
}
