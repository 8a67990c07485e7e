/*
 * Role account that adds an IsEveryone flag to the shared account strings; the public constructor
 * sets the flag and forwards the other five values to the base.
 */
namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    public class SitecoreRole : SitecoreAccount
    {
        public bool IsEveryone { get; set; }

        public SitecoreRole(bool p_IsEveryone, string p_Description, string p_DisplayName, string p_Domain, string p_LocalName, string p_Name) : base(p_Description, p_DisplayName, p_Domain, p_LocalName, p_Name)
        {
            IsEveryone = p_IsEveryone;
        }

        protected SitecoreRole()
        {
        }
    }
}
