// Stand-in for the host's Sitecore.Workflows.IWorkflow: a workflow, which knows the state of an item.
using Sitecore.Data.Items;

namespace Sitecore.Workflows
{
    public interface IWorkflow
    {
        WorkflowState GetState(Item item);
    }
}
