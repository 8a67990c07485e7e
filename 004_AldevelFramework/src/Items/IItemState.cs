/*
 * Returns the workflow state an item is in.
 */
namespace Aldevel.Framework.Items
{
  public interface IItemState
  {
    IWorkflowState GetWorkflowState();
  }
}
