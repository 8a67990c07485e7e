/*
 * Adds a user identity for each member that the GetUserMembers pipeline returns for the active
 * user. The default constructor creates its own pipeline runner, and the other constructor accepts
 * any handler. The pipeline runs once per Process call, and its non-null members are copied into
 * the identity list with their own security provider names.
 */
namespace Aldevel.SearchProvider.Rest.Processors.GetSearchUserIdentities
{
    #region Using Directives

    using System;
    using System.Reflection;

    using Aldevel.Connectors.Sitecore2.SitecoreWebService;
    using Aldevel.Connectors.Sitecore2.SitecoreWebService.Pipelines.GetUserMembers;
    using Aldevel.Framework.Log;
    using Precondition = Aldevel.Framework.CNL.Precondition;
    using Aldevel.Framework.Pipelines;
    using Aldevel.Framework.Processor;
    using Aldevel.Framework.Security;
    using Aldevel.SearchProvider.Rest.Pipelines;

    #endregion

    [Obsolete("Use the Aldevel.SearchProvider.Rest.Processors.GetSearchUserIdentities.AddUserMappings processor instead.",false)]
    public class AddUserMembers : IProcessor<GetSearchUserIdentitiesArgs>
    {
        #region Constructors

        public AddUserMembers()
            : this(new PipelineRunnerHandler(new PipelineRunner()))
        {
        }

        public AddUserMembers(IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        #endregion

        #region Interface Methods

        public void Process(GetSearchUserIdentitiesArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);

            // Seeds the pipeline with the user's full name, not the local name used for domain
            // mapping.
            var l_Args = new GetUserMembersArgs(p_Args.ActiveUser.Name);

            // Runs synchronously, so l_Args.Members holds the pipeline's result when the loop
            // starts.
            m_PipelineRunnerHandler.RunPipeline(l_Args, GetUserMembersArgs.PipelineName);

            foreach (var member in l_Args.Members)
            {
                // Null entries left in the member list by pipeline processors are skipped.
                if (member != null)
                {
                    // Every member becomes a user identity; duplicates already in the identity
                    // list are not filtered out.
                    p_Args.Identities.Add(new Identity
                    {
                        Name = member.UserName,
                        SecurityProviderName = member.SecurityProviderName,
                        Type = IdentityType.User
                    });
                }
            }

            s_Logger.TraceExiting("Process");
        }

        #endregion

        #region Members

        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
