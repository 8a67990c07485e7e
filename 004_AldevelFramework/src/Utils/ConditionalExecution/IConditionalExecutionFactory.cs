/*
 * Creates an occurrence tracker for a once-per-cycle rule with the given time span.
 */
using System;

namespace Aldevel.Framework.Utils.ConditionalExecution
{
  internal interface IConditionalExecutionFactory
  {
    IOccurrenceTracker GetOncePerCycleOccurrenceTracker(TimeSpan p_TimeSpan);
  }
}
