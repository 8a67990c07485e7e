// Stand-in for the host's Sitecore.Workflows.IWorkflowProvider: the workflows of a database.
using Sitecore.Data.Items;

namespace Sitecore.Workflows
{
    public interface IWorkflowProvider
    {
        IWorkflow GetWorkflow(Item item);
    }
}
