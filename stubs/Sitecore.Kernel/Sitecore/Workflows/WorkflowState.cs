// Stand-in for the host's Sitecore.Workflows.WorkflowState: a workflow state, by id and display name.
namespace Sitecore.Workflows
{
    public class WorkflowState
    {
        public WorkflowState(string stateId, string displayName)
        {
            StateID = stateId;
            DisplayName = displayName;
        }

        public string StateID { get; }

        public string DisplayName { get; }
    }
}
