/*
 * Carries a user name into the getUserMembers pipeline and collects the members that its
 * processors add.
 */
using System.Collections.Generic;

using Sitecore.Pipelines;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Security;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Pipelines.GetUserMembers
{
    public class GetUserMembersArgs : PipelineArgs
    {
        public static string PipelineName
        {
            get { return "getUserMembers"; }
        }

        public string UserName { get; private set; }

        public IList<SitecoreWebServiceMember> Members { get; private set; }

        public GetUserMembersArgs(string p_UserName)
        {
            // The nested lambda lets Precondition report "p_UserName" when the name is null or
            // empty.
            Precondition.NotEmpty(p_UserName, () => () => p_UserName);

            this.UserName = p_UserName;
            // Members starts empty, so processors can Add to it directly.
            this.Members = new List<SitecoreWebServiceMember>();
        }
    }
}
