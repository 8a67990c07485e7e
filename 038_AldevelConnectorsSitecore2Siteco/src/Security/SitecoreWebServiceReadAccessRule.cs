/*
 * Serializable record of one read access rule: the account it applies to, its propagation type,
 * its permission type and the security permission involved. The properties store whatever they are
 * given without checks. Account therefore stays null until it is assigned, and the three enum
 * values keep their zero value. Which combinations are meaningful is left to the code that builds
 * and reads the rule.
 */
using System;
using System.Xml.Serialization;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    [Serializable]
    public class SitecoreWebServiceReadAccessRule
    {
        #region Fields

        private SitecoreWebServicePropagationType m_PropagationType;
        /// <summary>
        /// The account is held by reference, so changes made to that account object show through
        /// this rule.
        /// </summary>
        private SitecoreWebServiceAccount m_Account;
        private SitecoreWebServicePermissionType m_PermissionType;
        private SitecoreWebServiceSecurityPermission m_SecurityPermission;

        #endregion

        #region Properties

        public SitecoreWebServicePropagationType PropagationType
        {
            get { return m_PropagationType; }
            set
            {
                m_PropagationType = value;
            }
        }

        public SitecoreWebServiceAccount Account
        {
            get { return m_Account; }
            set
            {
                m_Account = value;
            }
        }

        public SitecoreWebServicePermissionType PermissionType
        {
            get { return m_PermissionType; }
            set
            {
                m_PermissionType = value;
            }
        }

        public SitecoreWebServiceSecurityPermission SecurityPermission
        {
            get { return m_SecurityPermission; }
            set
            {
                m_SecurityPermission = value;
            }
        }

        #endregion
    }
}
