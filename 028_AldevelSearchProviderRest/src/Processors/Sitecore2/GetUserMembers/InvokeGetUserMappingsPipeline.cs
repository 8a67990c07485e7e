/*
 * Runs inside the GetUserMembers pipeline and hands its work to the GetUserMappings pipeline.
 * Current members are copied into mapping identities, and that pipeline runs on them. Afterwards
 * the mappings replace the member list, so processors of either pipeline see each other's changes.
 * An abort in the mappings pipeline is passed back to stop the GetUserMembers pipeline.
 */
namespace Aldevel.SearchProvider.Rest.Processors.Sitecore2.GetUserMembers
{
    #region Using Directives

    using System.Linq;

    using Aldevel.Connectors.Sitecore2.SitecoreWebService.Pipelines.GetUserMembers;
    using Aldevel.Connectors.Sitecore2.SitecoreWebService.Security;
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Pipelines;
    using Aldevel.SearchProvider.Rest.Pipelines;

    using Sitecore.ContentSearch.Utilities;

    #endregion

    public class InvokeGetUserMappingsPipeline : IGetUserMembersProcessor
    {
        #region Constructors

        public InvokeGetUserMappingsPipeline()
            : this(new PipelineRunnerHandler(new PipelineRunner()))
        {
        }

        public InvokeGetUserMappingsPipeline(IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        #endregion

        #region Interface Methods

        public void Process(GetUserMembersArgs p_Args)
        {
            Precondition.NotNull(p_Args, () => p_Args);

            var l_GetUserMappingsArgs = CreateGetUserMappingsArguments(p_Args);

            // Runs with no explicit pipeline name, unlike AddUserMembers.
            m_PipelineRunnerHandler.RunPipeline(l_GetUserMappingsArgs);
            // Members are written back before the abort check, so mappings produced before an
            // abort are still kept.
            UpdateGetUserMembersArguments(p_Args, l_GetUserMappingsArgs);

            // Aborting here stops any later GetUserMembers processors.
            if (l_GetUserMappingsArgs.Aborted)
            {
                p_Args.AbortPipeline();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the user name and every current member so mapping processors can add to, remove
        /// from or rewrite the existing list.
        /// </summary>
        private GetUserMappingsArgs CreateGetUserMappingsArguments(GetUserMembersArgs p_Args)
        {
            var l_GetUserMappingsArgs = new GetUserMappingsArgs(p_Args.UserName);

            p_Args.Members.Select(member => new Framework.Security.UserIdentity
            {
                Name = member.UserName,
                SecurityProviderName = member.SecurityProviderName
            })
            .ForEach(l_GetUserMappingsArgs.Mappings.Add);

            return l_GetUserMappingsArgs;
        }

        private void UpdateGetUserMembersArguments(GetUserMembersArgs p_GetUserMembersArgs, GetUserMappingsArgs p_GetUserMappingsArgs)
        {
            // Clearing first makes the mappings replace the members rather than merge with them;
            // an empty mapping list leaves no members.
            p_GetUserMembersArgs.Members.Clear();

            // Each mapping's Name becomes the member's UserName, and its provider name is kept.
            p_GetUserMappingsArgs.Mappings.Select(mapping => new SitecoreWebServiceMember
            {
                UserName = mapping.Name,
                SecurityProviderName = mapping.SecurityProviderName
            })
            .ForEach(p_GetUserMembersArgs.Members.Add);
        }

        #endregion

        #region Private Members

        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        #endregion
    }

}
