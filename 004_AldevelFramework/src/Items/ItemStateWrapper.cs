/*
 * Wraps an item's Sitecore state and returns its current workflow state as a WorkflowStateWrapper,
 * which tolerates a null state.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    using Sitecore.Data.Items;

    public class ItemStateWrapper : IItemState
    {
        private readonly ItemState m_ItemState;

        public ItemStateWrapper(ItemState p_State)
        {
            m_ItemState = p_State;
        }

        public IWorkflowState GetWorkflowState()
        {
            return new WorkflowStateWrapper(m_ItemState.GetWorkflowState());
        }
    }
}
