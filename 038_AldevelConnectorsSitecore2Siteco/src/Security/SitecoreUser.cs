/*
 * User account that adds an IsAdministrator flag to the shared account strings; the public
 * constructor sets the flag and forwards the other five values to the base.
 */
namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    public class SitecoreUser : SitecoreAccount
    {
        public bool IsAdministrator { get; set; }

        public SitecoreUser(bool p_IsAdministrator, string p_Description, string p_DisplayName, string p_Domain, string p_LocalName, string p_Name) : base(p_Description, p_DisplayName, p_Domain, p_LocalName, p_Name)
        {
            IsAdministrator = p_IsAdministrator;
        }

        protected SitecoreUser()
        {
        }
    }
}
