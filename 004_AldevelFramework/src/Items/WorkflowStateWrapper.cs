using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    using Sitecore.Workflows;

    public class WorkflowStateWrapper : IWorkflowState
    {
        /// <summary>Gets the display name.</summary>
        /// <value>The display name.</value>
        public string DisplayName { get; private set; }

        /// <summary>Initializes a new instance of the <see cref="WorkflowStateWrapper" /> class.</summary>
        /// <param name="p_GetWorkflowState">State of the get workflow.</param>
        public WorkflowStateWrapper(WorkflowState p_GetWorkflowState)
        {
            // A null state leaves DisplayName null instead of throwing.
            if (p_GetWorkflowState != null)
            {
                DisplayName = p_GetWorkflowState.DisplayName;
            }
        }
    }
}
