/*
 * Pairs a member user name with its security provider name.
 */
namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    public class SitecoreWebServiceMember
    {
        public string UserName { get; set; }

        public string SecurityProviderName { get; set; }
    }
}
