/*
 * Display name of a workflow state returned by IItemState.
 */
namespace Aldevel.Framework.Items
{
  public interface IWorkflowState
  {
    string DisplayName { get; }
  }
}
