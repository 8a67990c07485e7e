/*
 * A getUserMembers pipeline step that looks up the Sitecore user named in the args. When that
 * user's profile has an email, it adds a member carrying the email and a security provider name.
 */
using Sitecore.Diagnostics;
using Sitecore.Security.Accounts;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Security;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Pipelines.GetUserMembers
{
    public class SitecoreEmailProcessor : IGetUserMembersProcessor
    {
        private string m_SecurityProviderName;

        public string SecurityProviderName
        {
            get { return m_SecurityProviderName; }
            set { m_SecurityProviderName = value; }
        }

        public void Process(GetUserMembersArgs p_Args)
        {
            Precondition.NotEmpty(p_Args.UserName, () => () => p_Args.UserName);

            User user = User.FromName(p_Args.UserName, false);

            // Falls back to "Email Security Provider" when the property is unset or empty.
            string securityProviderName =
                !string.IsNullOrEmpty(this.SecurityProviderName) ? this.SecurityProviderName : "Email Security Provider";

            // If the user is not found, has no profile or has an empty email, nothing is added and
            // the args stay unchanged.
            if (user != null && user.Profile != null && !string.IsNullOrEmpty(user.Profile.Email))
            {
                p_Args.Members.Add(
                    new SitecoreWebServiceMember()
                    {
                        UserName = user.Profile.Email,
                        SecurityProviderName = securityProviderName
                    }
                );
            }
        }
    }
}
