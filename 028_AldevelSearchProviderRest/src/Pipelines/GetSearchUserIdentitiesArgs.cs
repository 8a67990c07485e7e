using System.Collections.Generic;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Security;

namespace Aldevel.SearchProvider.Rest.Pipelines
{
    /// <summary>
    /// Pipeline args that contain a list of user identities to be used during permission resolving when unauthenticated
    /// visitors are performing a query to a Aldevel Cloud index.
    /// </summary>
    public class GetSearchUserIdentitiesArgs : AbstractAldevelPipelineArgs
    {
        #region Members
        /// <summary>
        /// Logger object to use.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string PIPELINE_NAME = "getSearchUserIdentities";
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the pipeline name.
        /// </summary>
        public sealed override string PipelineName { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether the args are valid or not.
        /// </summary>
        public override sealed bool IsValid { get; set; }

        /// <summary>
        /// The current active user requesting the query.
        /// </summary>
        public IUser ActiveUser { get; private set; }

        /// <summary>
        /// A list of identities used to perform permission filtering.
        /// </summary>
        public IList<Identity> Identities { get; private set; }

        /// <summary>
        /// The name of the index into which the query is evaluating permissions on.
        /// </summary>
        public string IndexName { get; private set; }

        /// <summary>
        /// The Sitecore security provider that is used for applying the user identities.
        /// </summary>
        public string SitecoreSecurityProviderName { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The user and the identity list are required; index name and security provider name may
        /// be null.
        /// </summary>
        public GetSearchUserIdentitiesArgs(IUser p_ActiveUser, IList<Identity> p_UserIdentities, string p_IndexName, string p_SitecoreSecurityProviderName)
        {
            s_Logger.TraceEntering("GetSearchUserIdentitiesArgs");
            Precondition.NotNull(p_ActiveUser, () => p_ActiveUser);
            Precondition.NotNull(p_UserIdentities, () => p_UserIdentities);

            PipelineName = PIPELINE_NAME;
            ActiveUser = p_ActiveUser;
            // The caller's list is stored, not copied, so identities added by pipeline processors
            // are visible to the caller through the same list.
            Identities = p_UserIdentities;
            IndexName = p_IndexName;
            SitecoreSecurityProviderName = p_SitecoreSecurityProviderName;
            // Args start valid; a processor may set IsValid to false to signal that the identities
            // should not be used.
            IsValid = true;
            s_Logger.TraceExiting("GetSearchUserIdentitiesArgs");
        }
        #endregion
    }
}
