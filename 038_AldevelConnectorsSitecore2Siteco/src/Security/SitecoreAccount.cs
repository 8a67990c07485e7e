/*
 * Serializable base holding the five descriptive strings shared by role and user accounts. Both
 * constructors are protected, so only a derived class can create one, and it either passes all
 * five values up or leaves them null.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    [Serializable]
    public class SitecoreAccount
    {
        public string Description { get; set; }

        public string DisplayName { get; set; }

        public string Domain { get; set; }

        public string LocalName { get; set; }

        public string Name { get; set; }

        protected SitecoreAccount(string p_Description, string p_DisplayName, string p_Domain, string p_LocalName, string p_Name)
        {
            Description = p_Description;
            DisplayName = p_DisplayName;
            Domain = p_Domain;
            LocalName = p_LocalName;
            Name = p_Name;
        }

        protected SitecoreAccount()
        {
        }
    }
}
