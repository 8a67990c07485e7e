/*
 * Internal tracker that says whether an action should occur now, with Reset to clear its state.
 */
namespace Aldevel.Framework.Utils.ConditionalExecution
{
  internal interface IOccurrenceTracker
  {
    bool ShouldOccur();
    void Reset();
  }
}
