/*
 * Groups the members found for one Sitecore user name. Members starts as an empty list.
 */
using System.Collections.Generic;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    public class SitecoreWebServiceUserMembers
    {
        public string SitecoreUserName { get; set; }

        public List<SitecoreWebServiceMember> Members { get; set; }

        public SitecoreWebServiceUserMembers()
        {
            this.Members = new List<SitecoreWebServiceMember>();
        }
    }
}
