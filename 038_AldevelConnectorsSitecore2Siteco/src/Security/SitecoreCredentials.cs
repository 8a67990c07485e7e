/*
 * Serializable holder for a domain, user name and password. The parameterless constructor leaves
 * all three null so they can be set afterwards through the properties.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    [Serializable]
    public class SitecoreCredentials
    {
        public string Domain { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public SitecoreCredentials(string p_Domain, string p_Username, string p_Password)
        {
            Domain = p_Domain;
            Username = p_Username;
            Password = p_Password;
        }

        public SitecoreCredentials()
        {
        }
    }
}
