/*
 * Serializable account description passed through the web service: a domain and name, a type tag,
 * and a detail object for either a user or a role. Each constructor sets the type to match what it
 * receives. The user-info constructor chains to the typed constructor with User, the role-info one
 * uses Role, and the two-string one marks the account Unknown. Those constructors set at most one
 * of UserInfo and RoleInfo and leave the other null, so readers should check Type before reading
 * either.
 */
using System;
using System.Xml.Serialization;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    [Serializable]
    public class SitecoreWebServiceAccount
    {
        #region Fields

        private string m_Domain;
        private string m_Name;
        /// <summary>
        /// Keeps the enum's zero value when the parameterless constructor is used, since nothing
        /// assigns it there.
        /// </summary>
        private SitecoreWebServiceAccountType m_Type;
        private AccountUserInfo m_UserInfo;
        private AccountRoleInfo m_RoleInfo;

        #endregion

        #region Properties

        public string Domain
        {
            get { return m_Domain; }
            set
            {
                m_Domain = value;
            }
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
            }
        }

        public SitecoreWebServiceAccountType Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        public AccountUserInfo UserInfo
        {
            get { return m_UserInfo; }
            set
            {
                m_UserInfo = value;
            }
        }

        public AccountRoleInfo RoleInfo
        {
            get{return m_RoleInfo;}
            set{m_RoleInfo = value;}
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Assigns nothing, so Domain, Name and both detail objects start null and must be filled
        /// through the setters.
        /// </summary>
        public SitecoreWebServiceAccount()        {
        }

        /// <summary>
        /// Chains to the typed constructor first, so Domain, Name and Type are already set when
        /// UserInfo is assigned; RoleInfo stays null.
        /// </summary>
        public SitecoreWebServiceAccount(string p_Domain, string p_Name, AccountUserInfo p_UserInfo)
            : this(p_Domain, p_Name, SitecoreWebServiceAccountType.User)        {
            UserInfo = p_UserInfo; 
        }

        /// <summary>
        /// Mirrors the user-info constructor: Type becomes Role, RoleInfo is assigned and UserInfo
        /// stays null.
        /// </summary>
        public SitecoreWebServiceAccount(string p_Domain, string p_Name, AccountRoleInfo p_RoleInfo)
            : this(p_Domain, p_Name, SitecoreWebServiceAccountType.Role)
        {
            RoleInfo = p_RoleInfo;
        }

        /// <summary>
        /// For an account whose kind is not known; neither detail object is set.
        /// </summary>
        public SitecoreWebServiceAccount(string p_Domain, string p_Name)
        {
            Domain = p_Domain;
            Name = p_Name;
            Type = SitecoreWebServiceAccountType.Unknown;
        }
        
        public SitecoreWebServiceAccount(string p_Domain, string p_Name, SitecoreWebServiceAccountType p_AccountType)
        {
            Domain = p_Domain;
            Name = p_Name;
            Type = p_AccountType;
        }
        
        #endregion

        #region SubTypes        
        /// <summary>
        /// User-specific flags. Neither constructor sets IsDomainAnonymous, so it stays false
        /// unless assigned.
        /// </summary>
        [Serializable]
        public class AccountUserInfo
        {
            #region Fields

            private bool m_IsAdministrator;
            private bool m_IsDomainAnonymous;
            #endregion

            #region Properties
            public bool IsAdministrator
            {
                get { return m_IsAdministrator; }
                set
                {
                    m_IsAdministrator = value;
                }
            }

            public bool IsDomainAnonymous
            {
                get { return m_IsDomainAnonymous; }
                set
                {
                    m_IsDomainAnonymous = value;
                }
            }       
            #endregion

            #region Constructors
            public AccountUserInfo()
            {
            }

            public AccountUserInfo(bool p_IsAdministrator)
            {
                IsAdministrator = p_IsAdministrator;
            }
            #endregion
        }

        /// <summary>
        /// Role-specific flag; the parameterless constructor leaves IsEveryone false.
        /// </summary>
        [Serializable]
        public class AccountRoleInfo
        {
            #region Fields

            private bool m_IsEveryone;
            #endregion

            #region Properties

            public bool IsEveryone
            {
                get { return m_IsEveryone; }
                set
                {
                    m_IsEveryone = value;
                }
            }

            #endregion

            #region Constructors
            public AccountRoleInfo()
            {
            }

            public AccountRoleInfo(bool p_IsEveryone)
            {
                IsEveryone = p_IsEveryone;
            }
            #endregion
        }
        #endregion
    }
}
