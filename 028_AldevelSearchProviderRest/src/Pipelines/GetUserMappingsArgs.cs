using System.Collections.Generic;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Security;

namespace Aldevel.SearchProvider.Rest.Pipelines
{
    /// <summary>
    /// Pipeline args that contain a list of user mappings for a specified user.
    /// </summary>
    public class GetUserMappingsArgs : AbstractAldevelPipelineArgs
    {
        #region Members
        private const string PIPELINE_NAME = "getUserMappings";
        #endregion

        #region Properties
        public override string PipelineName { get; protected set; }

        public override bool IsValid { get; set; }

        /// <summary>
        /// Gets the username of the current searching user.
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// Gets the user's mapping list.
        /// </summary>
        public IList<UserIdentity> Mappings { get; private set; }
        #endregion

        #region Constructors

        public GetUserMappingsArgs(string p_UserName)
        {
            // An empty user name is rejected as well as null.
            Precondition.NotEmpty(p_UserName, () => p_UserName);
            PipelineName = PIPELINE_NAME;
            IsValid = true;
            UserName = p_UserName;
            // Mappings always starts as an empty list, so processors can add to it without null
            // checks.
            Mappings = new List<UserIdentity>();
        }
        #endregion
    }
}
