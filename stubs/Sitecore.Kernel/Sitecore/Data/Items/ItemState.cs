// Stand-in for the host's Sitecore.Data.Items.ItemState: an item's workflow state, the item that its "__Workflow state" field names.
using Sitecore.Workflows;

namespace Sitecore.Data.Items
{
    public class ItemState
    {
        private readonly Item m_Item;

        public ItemState(Item item)
        {
            m_Item = item;
        }

        public WorkflowState GetWorkflowState()
        {
            var stateId = m_Item["__Workflow state"];
            var state = ID.IsID(stateId) ? m_Item.Database?.GetItem(ID.Parse(stateId), m_Item.Language) : null;
            return state == null ? null : new WorkflowState(state.ID.ToString(), state.DisplayName);
        }
    }
}
