using System;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Represents an account.
    /// </summary>
    [Serializable]
    public class IndexableAccount
    {
        #region Public members

        #region Properties

        #region Public
        /// <summary>
        /// Gets or sets the account domain.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Can be domain or local.
        /// </para>
        /// </remarks>
        /// <value>The account domain.</value>
        public string Domain { get; set; }

        /// <summary>
        /// Gets a value indicating whether the role is everyone.
        /// </summary>
        public bool IsEveryone
        {
            get
            {
                // False for user accounts and for roles that have no RoleInfo, so the role info
                // must be set for a role to count as everyone.
                return this.RoleInfo != null && RoleInfo.IsEveryone;
            }
        }

        /// <summary>
        /// Gets or sets the account name of the user (without domain).
        /// </summary>
        /// <example>For the account "Domain1\JohnSmith", the account name would be "JohnSmith".</example>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the account role info.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the account type is set to <see cref="IndexableAccountType.Role"/>,
        /// the account role info is mandatory.
        /// </para>
        /// </remarks>
        public AccountRoleInfo RoleInfo { get; set; }

        /// <summary>
        /// Gets or sets the type of the account (user account or role account).
        /// </summary>
        public IndexableAccountType Type { get; set; }

        /// <summary>
        /// Gets or sets the account user info.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the account type is set to <see cref="IndexableAccountType.User"/>,
        /// the account user info is mandatory.
        /// </para>
        /// </remarks>
        public AccountUserInfo UserInfo { get; set; }
        #endregion

        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="IndexableAccount"/> class.
        /// </summary>
        public IndexableAccount()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexableAccount"/> class.
        /// </summary>
        /// <param name="p_Domain">The domain.</param>
        /// <param name="p_Name">The name.</param>
        /// <param name="p_UserInfo">The account user info.</param>
        public IndexableAccount(string p_Domain, string p_Name, AccountUserInfo p_UserInfo)
            : this(p_Domain, p_Name, IndexableAccountType.User)
        {
            // The type is always User here. The role-info overload sets Role, and nothing ties
            // RoleInfo and UserInfo to the type after construction.
            this.UserInfo = p_UserInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexableAccount"/> class.
        /// </summary>
        /// <param name="p_Domain">The domain.</param>
        /// <param name="p_Name">The name.</param>
        /// <param name="p_RoleInfo">The account role info.</param>
        public IndexableAccount(string p_Domain, string p_Name, AccountRoleInfo p_RoleInfo)
            : this(p_Domain, p_Name, IndexableAccountType.Role)
        {
            // Type is Role and UserInfo stays null.
            this.RoleInfo = p_RoleInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexableAccount"/> class.
        /// </summary>
        /// <param name="p_Domain">The domain.</param>
        /// <param name="p_Name">The name.</param>
        public IndexableAccount(string p_Domain, string p_Name)
        {
            this.Domain = p_Domain;
            this.Name = p_Name;
            // Neither info object is set, so IsEveryone is false.
            this.Type = IndexableAccountType.Unknown;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexableAccount"/> class.
        /// </summary>
        /// <param name="p_Domain">The domain.</param>
        /// <param name="p_Name">The name.</param>
        /// <param name="p_AccountType">The account type.</param>
        public IndexableAccount(string p_Domain, string p_Name, IndexableAccountType p_AccountType)
        {
            this.Domain = p_Domain;
            this.Name = p_Name;
            this.Type = p_AccountType;
        }
        #endregion Constructors and Destructor

        #region Nested classes

        #region AccountRoleInfo
        /// <summary>
        /// Represents the info related to the role (group) based account.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This element typically represents a Windows security group or a local
        /// role object. One notable exception is the &quot;Everyone&quot; group,
        /// which is the only security group that is not represented by a Sid.
        /// </para>
        /// </remarks>
        [Serializable]
        public class AccountRoleInfo
        {
            #region Public members

            #region Properties

            #region Public
            /// <summary>
            /// Gets or sets a value indicating whether the group is everyone.
            /// </summary>
            public bool IsEveryone
            {
                // Settable on its own, with no check against the role's name.
                get; set;
            }
            #endregion

            #endregion

            #region Constructors and Destructor
            /// <summary>
            /// Initializes a new instance of the <see cref="IndexableAccount.AccountRoleInfo"/> class.
            /// </summary>
            public AccountRoleInfo()
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="IndexableAccount.AccountRoleInfo"/> class.
            /// </summary>
            /// <param name="p_IsEveryone">if set to <c>true</c> [is everyone].</param>
            public AccountRoleInfo(bool p_IsEveryone)
            {
                // Only the everyone flag is set here.
                this.IsEveryone = p_IsEveryone;
            }
            #endregion Constructors and Destructor
            #endregion
        }
        #endregion

        #region AccountUserInfo
        /// <summary>
        /// Represents the info related to the user based account.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This element typically represents a Windows (local or domain)
        /// user account or a local user created in the Microsoft .NET
        /// <c>DataSet</c>.
        /// </para>
        /// <para>
        /// Because the IIS server account can still be treated
        /// as a special case even when the anonymous access is disabled,
        /// instead of using the username itself,
        /// the &quot;IsDomainAnonymous&quot; boolean flag can be used.
        /// </para>
        /// </remarks>
        [Serializable]
        public class AccountUserInfo
        {
            #region Public members

            #region Properties

            #region Public
            /// <summary>
            /// Gets or sets a value indicating whether the account has administrative privileges.
            /// </summary>
            public bool IsAdministrator
            {
                get; set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether the account is considered a domain-anonymous account.
            /// </summary>
            public bool IsDomainAnonymous
            {
                get; set;
            }
            #endregion

            #endregion

            #region Constructors and Destructor
            /// <summary>
            /// Initializes a new instance of the <see cref="IndexableAccount.AccountUserInfo"/> class.
            /// </summary>
            public AccountUserInfo()
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="IndexableAccount.AccountUserInfo"/> class.
            /// </summary>
            /// <param name="p_IsAdministrator">if set to <c>true</c> [is administrator].</param>
            public AccountUserInfo(bool p_IsAdministrator)
            {
                // IsDomainAnonymous keeps its default of false.
                this.IsAdministrator = p_IsAdministrator;
            }
            #endregion Constructors and Destructor
            #endregion
        }
        #endregion

        #endregion

        #endregion
    }
}
