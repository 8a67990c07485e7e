using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.ConditionalExecution
{
  /// <summary>
  /// Factory used to create conditional execution model objects.
  /// </summary>
  /// <seealso cref="IConditionalExecutionFactory" />
  internal class ConditionalExecutionFactory : IConditionalExecutionFactory
  {
    /// <summary>
    /// Each call returns a new tracker, so trackers share no state.
    /// </summary>
    public IOccurrenceTracker GetOncePerCycleOccurrenceTracker(TimeSpan p_TimeSpan)
    {
      return new OncePerCycleOccurrenceTracker(p_TimeSpan);
    }
  }
}
