/*
 * Exposes Sitecore content, security, site and history data to a web-service layer by turning
 * Sitecore items and accounts into serializable service objects. Each public method opens a
 * SitecoreLogin scope built from the Credentials delegate, so the Sitecore calls inside run under
 * that account. Sites, databases, languages and versions are resolved through shared helpers that
 * turn a missing or unparseable value into a service exception. Items and accounts are then
 * projected by CreateSitecoreItem, CreateMinimalSitecoreItem or
 * CreateSitecoreWebServiceAccountFromAccount. State shared across calls includes a static device
 * cache, a static database-existence cache, a per-instance flag for the web database and a lazily
 * fetched pipeline; subclasses supply item fields through FindItemFields.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Services.Protocols;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Messages;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Pipelines.GetUserMembers;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Security;
using Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions;
using log4net;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Engines;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Diagnostics;
using Sitecore.Globalization;
using Sitecore.Links;
using Sitecore.Pipelines;
using Sitecore.Resources.Media;
using Sitecore.Security.AccessControl;
using Sitecore.Security.Accounts;
using Sitecore.Security.Authentication;
using Sitecore.Security.Domains;
using Sitecore.SecurityModel;
using Sitecore.Sites;
using Sitecore.Workflows;
using Version = Sitecore.Data.Version;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Wrapper
{
    /// <summary>
    /// Derived classes must implement FindItemFields, which CreateSitecoreItem calls to fill the
    /// Fields array returned by GetItemDetails.
    /// </summary>
    public abstract class BaseSitecoreWrapper : ISitecoreWrapper
    {
        /// <summary>
        /// Compared case-insensitively in GetRoleMembers; when the requested role name matches,
        /// that method returns an empty set instead of listing members.
        /// </summary>
        private const string DENY_EVERYONE_ROLE_NAME = "__Everyone";
        /// <summary>
        /// Setting key read by IsDatabaseFallbackEnabled on every call; when the setting is absent,
        /// the default on the next line (true) applies.
        /// </summary>
        private const string ENABLE_DATABASE_FALLBACK_SETTING_NAME = "Aldevel.Sitecore2.WebService.EnableDatabaseFallback";
        private const bool ENABLE_DATABASE_FALLBACK_DEFAULT_VALUE = true;
        /// <summary>
        /// Database that GetItemDetails probes to decide whether the requested item version counts
        /// as published.
        /// </summary>
        protected const string WEB_DATABASE = "web";

        private static readonly ILog s_Logger = LogManager.GetLogger(typeof(BaseSitecoreWrapper));

        /// <summary>
        /// Filled process-wide by the first GetDevices call that finds a context database. Until
        /// then it stays null, and ItemHasLayout reports false for every item.
        /// </summary>
        private static DeviceItem[] s_Devices;
        /// <summary>
        /// Existence results keyed by database name and shared by every instance. Entries are never
        /// removed, so a database's first result stays for the life of the process.
        /// </summary>
        private static readonly ConcurrentDictionary<string, bool> s_Databases = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Fetched lazily by GetUserMembers and kept per instance; if the factory returns null, the
        /// lookup is repeated on the next call.
        /// </summary>
        private CorePipeline m_GetUserMembersPipeline;

        /// <summary>
        /// Invokes the delegate on every read, so credentials are resolved per call rather than
        /// fixed at construction; each public method reads it once to open its login scope.
        /// </summary>
        public SitecoreCredentials Credentials
        {
            get { return m_GetCredentialDelegate.Invoke(); }
        }
        public delegate SitecoreCredentials GetCredentialDelegate();

        private readonly GetCredentialDelegate m_GetCredentialDelegate;
        /// <summary>
        /// Starts true; GetItemDetails clears it the first time the web database lookup throws
        /// DatabaseNotFound, and afterwards skips the publish check, so every item from this
        /// instance is reported as published.
        /// </summary>
        protected bool m_WebDatabaseExists = true;

        /// <summary>
        /// CreateSitecoreItem always passes true for p_IndexStandardFields and converts the result
        /// to an array, so an implementation may return a lazy sequence.
        /// </summary>
        protected abstract IEnumerable<ContentItemField> FindItemFields(SiteContext p_Site, Item p_SitecoreItem, bool p_IndexStandardFields);

        /// <summary>
        /// The delegate is only stored here; it is first invoked when a method reads Credentials.
        /// </summary>
        public BaseSitecoreWrapper(GetCredentialDelegate p_GetCredentialDelegate)
        {
            m_GetCredentialDelegate = p_GetCredentialDelegate;
        }

        /// <summary>
        /// Resolves a configured site. Any exception from Factory.GetSite is swallowed, so a
        /// throwing lookup and a null result both end in the same SiteNotFound exception.
        /// </summary>
        protected static SiteContext GetSite(string p_SiteName)
        {
            SitecoreAssert.NotEmpty(p_SiteName);
            SiteContext siteContext = null;
            try
            {
                siteContext = Factory.GetSite(p_SiteName);
            }
            catch (Exception)
            {
                // GetSite sometimes throws an exception...
            }
            finally
            {
                // The finally block runs after both a normal return from GetSite and the swallowed
                // exception, which is how the two failure paths merge into one exception.
                if (siteContext == null)
                {
                    throw new SitecoreWebServiceSiteNotFoundException(SitecoreWebServiceMessage.SiteNotFound(p_SiteName));
                }
            }
            return siteContext;
        }

        /// <summary>
        /// Same pattern as GetSite, but for databases. GetItemDetails relies on the
        /// DatabaseNotFound exception raised here to detect that the web database is absent.
        /// </summary>
        protected static Database GetDatabase(string p_DatabaseName)
        {
            SitecoreAssert.NotEmpty(p_DatabaseName);
            Database database = null;
            try
            {
                database = Factory.GetDatabase(p_DatabaseName);
            }
            catch (Exception)
            {
                // GetDatabase sometimes throws an exception...
            }
            finally
            {
                if (database == null)
                {
                    throw new SitecoreWebServiceDatabaseNotFoundException(SitecoreWebServiceMessage.DatabaseNotFound(p_DatabaseName));
                }
            }
            return database;
        }

        /// <summary>
        /// Maps the service's integer version to a Sitecore Version. -1 means the latest version;
        /// any other value is parsed from its decimal text, so 3 becomes "3" and then version 3. A
        /// parse failure is reported as ItemNotFoundOrAccessDenied, the same as a missing item.
        /// </summary>
        protected Version GetVersion(int p_Version)
        {
            Version version;
            if (p_Version == -1)
            {
                version = Version.Latest;
            }
            else
            {
                if (!Version.TryParse(p_Version.ToString(), out version))
                {
                    throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.VersionNotFound(p_Version));
                }
            }
            return version;
        }

        /// <summary>
        /// Only null falls back to the site's default language; an empty string is not replaced and
        /// goes straight to Language.TryParse. For example, null on a site whose Language is "en"
        /// parses "en".
        /// </summary>
        protected Language GetLanguage(string p_Language, SiteContext p_Site)
        {
            if (p_Language == null)
            {
                p_Language = p_Site.Language;
            }
            Language language;
            if (!Language.TryParse(p_Language, out language))
            {
                throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.LanguageNotFound(p_Language));
            }
            return language;
        }

        /// <summary>
        /// True as soon as any cached device has a layout for the item; Any stops at the first
        /// match. False when the device cache could not be filled.
        /// </summary>
        protected static bool ItemHasLayout(Item p_Item)
        {
            bool itemHasLayout = false;
            IEnumerable<DeviceItem> devices = GetDevices();
            if (devices != null)
            {
                itemHasLayout = devices.Any(device => p_Item.Visualization.GetLayout(device) != null);
            }

            return itemHasLayout;
        }

        /// <summary>
        /// Resolves site, database, language and version in that order, and each step throws its
        /// own service exception. The item is then read with that language and version, its publish
        /// status is checked against the web database, and it is projected with URL, workflow and
        /// fields.
        /// </summary>
        public SitecoreWebServiceItem GetItemDetails(string p_SiteName, string p_DatabaseName, string p_ItemIdentifier, string p_Language, int p_Version)
        {
            SitecoreAssert.NotEmpty(p_SiteName);
            SitecoreAssert.NotEmpty(p_DatabaseName);
            SitecoreAssert.NotEmpty(p_ItemIdentifier);
            using (new SitecoreLogin(Credentials))
            {
                var site = GetSite(p_SiteName);
                var database = GetDatabase(p_DatabaseName);
                var language = GetLanguage(p_Language, site);
                var version = GetVersion(p_Version);
                var sitecoreItem = database.GetItem(p_ItemIdentifier, language, version);

                if (sitecoreItem != null)
                {
                    // Defaults to published, which is the result whenever the web database check
                    // is skipped or fails with DatabaseNotFound.
                    bool isItemPublished = true;

                    if (m_WebDatabaseExists)
                    {
                        try
                        {
                            var webDatabase = GetDatabase(WEB_DATABASE);
                            // Looks up the web copy by identifier only, with no language or
                            // version arguments; the version comparison below uses whatever
                            // versions that copy exposes.
                            var webItem = webDatabase.GetItem(p_ItemIdentifier);
                            if (webItem == null)
                            {
                                isItemPublished = false;
                                // A missing web copy is logged but does not fail the request; the
                                // item is reported as unpublished.
                                s_Logger.Error("The item doesn't exist in the Web database. We will assume the item is not published.");
                            }
                            else
                            {
                                // For -1, the resolved item's real version number is compared. For
                                // example, if the latest version is 4, the item counts as
                                // published only if the web copy lists version 4.
                                var versionNumber = p_Version == -1 ? sitecoreItem.Version.Number : p_Version;
                                isItemPublished = webItem.Versions.GetVersionNumbers().Any(publishedVersion => publishedVersion.Number == versionNumber);
                            }
                        }
                        catch (SitecoreWebServiceDatabaseNotFoundException ex)
                        {
                            s_Logger.Error("Web database doesn't exist. We will assume all items are published.", ex);
                            // Disables the web check for all later calls on this instance.
                            m_WebDatabaseExists = false;
                        }
                    }

                    return CreateSitecoreItem(site, sitecoreItem, isItemPublished);
                }
                else
                {
                    // A null item covers any case where GetItem returns nothing under the
                    // logged-in account, all reported with this one exception.
                    throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.ItemNotFoundOrAccessDenied(p_ItemIdentifier));
                }
            }
        }

        /// <summary>
        /// Lighter projection used by GetSubItems and GetItem. Unlike CreateSitecoreItem, it sets
        /// no URL, workflow state, publish flag, sub-objects other than Paths, fields or binary
        /// data. Null IDs become null strings; other IDs are formatted with Guid.ToString(), the
        /// hyphenated 36-character form.
        /// </summary>
        private static SitecoreWebServiceItem CreateMinimalSitecoreItem(Item p_Item)
        {
            SitecoreAssert.NotNull(p_Item);
            return new SitecoreWebServiceItem
            {
                DisplayName = p_Item.DisplayName,
                Empty = p_Item.Empty,
                HasChildren = p_Item.HasChildren,
                HasLayout = ItemHasLayout(p_Item),
                ID = p_Item.ID.IsNull ? null : p_Item.ID.Guid.ToString(),
                IsLatestVersion = p_Item.Versions.IsLatestVersion(),
                Language = p_Item.Language.Name,
                Languages = p_Item.Languages.Select(language => language.Name).ToArray(),
                Locking = p_Item.Locking == null ? null : p_Item.Locking.GetOwner(),
                Modified = p_Item.Modified,
                Name = p_Item.Name,
                OriginatorId = p_Item.OriginatorId.IsNull ? null : p_Item.OriginatorId.Guid.ToString(),
                ParentID = p_Item.ParentID.IsNull ? null : p_Item.ParentID.Guid.ToString(),
                TemplateID = p_Item.TemplateID.IsNull ? null : p_Item.TemplateID.Guid.ToString(),
                TemplateName = p_Item.TemplateName,
                Uri = p_Item.Uri.Path,
                Version = p_Item.Version.Number,
                Versions = p_Item.Versions.GetVersionNumbers().Select(version => version.Number).ToArray(),

                Paths = new SitecoreWebServiceItem.ItemPath
                {
                    ContentPath = p_Item.Paths.ContentPath,
                    FullPath = p_Item.Paths.FullPath,
                    IsContentItem = p_Item.Paths.IsContentItem,
                    IsFullyQualified = p_Item.Paths.IsFullyQualified,
                    IsMasterPart = p_Item.Paths.IsMasterPart,
                    IsMediaItem = p_Item.Paths.IsMediaItem,
                    LongID = p_Item.Paths.LongID,
                    MediaPath = p_Item.Paths.MediaPath,
                    ParentPath = p_Item.Paths.ParentPath,
                    Path = p_Item.Paths.Path
                }
            };
        }

        /// <summary>
        /// Lists the direct children of an item read with no language or version arguments, keeping
        /// the order of parentItem.Children. Null children are skipped. A parent with no children
        /// yields an empty list, while a missing parent throws.
        /// </summary>
        public List<SitecoreWebServiceItem> GetSubItems(string p_DatabaseName, string p_ItemIdentifier)
        {
            SitecoreAssert.NotEmpty(p_DatabaseName);
            SitecoreAssert.NotEmpty(p_ItemIdentifier);
            var items = new List<SitecoreWebServiceItem>();

            using (new SitecoreLogin(Credentials))
            {
                var database = GetDatabase(p_DatabaseName);
                var parentItem = database.GetItem(p_ItemIdentifier);

                if (parentItem == null)
                {
                    throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.ItemNotFoundOrAccessDenied(p_ItemIdentifier));
                }

                // Children are projected one by one inside the login scope, because
                // CreateMinimalSitecoreItem reads lazily loaded item data such as versions and
                // languages.
                foreach (Item childItem in parentItem.Children)
                {
                    if (childItem != null)
                    {
                        items.Add(CreateMinimalSitecoreItem(childItem));
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Single-item form of GetSubItems. GetMediaLibraryPath also calls it, nesting a second
        /// login scope inside its own.
        /// </summary>
        public SitecoreWebServiceItem GetItem(string p_DatabaseName, string p_ItemIdentifier)
        {
            SitecoreAssert.NotEmpty(p_DatabaseName);
            SitecoreAssert.NotEmpty(p_ItemIdentifier);
            using (new SitecoreLogin(Credentials))
            {
                var database = GetDatabase(p_DatabaseName);
                var item = database.GetItem(p_ItemIdentifier);

                if (item != null)
                {
                    return CreateMinimalSitecoreItem(item);
                }
                else
                {
                    throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.ItemNotFoundOrAccessDenied(p_ItemIdentifier));
                }
            }
        }

        /// <summary>
        /// Collects the item's access rules that concern read access, meaning rules for ItemRead or
        /// for a wildcard right, including deny rules. Each rule is converted to the service model
        /// and collected in a set.
        /// </summary>
        public IEnumerable<SitecoreWebServiceReadAccessRule> GetItemSecurityDetails(string p_DatabaseName, string p_ItemIdentifier)
        {
            SitecoreAssert.NotEmpty(p_DatabaseName);
            SitecoreAssert.NotEmpty(p_ItemIdentifier);
            // We need to use an HashSet to be able to remove duplicate entries.
            var readAccessSitecoreRuleList = new HashSet<SitecoreWebServiceReadAccessRule>();

            using (new SitecoreLogin(Credentials))
            {
                var database = GetDatabase(p_DatabaseName);
                var scitecoreItem = database.GetItem(p_ItemIdentifier);

                if (scitecoreItem != null)
                {
                    foreach (var accessRule in scitecoreItem.Security.GetAccessRules())
                    {
                        if (accessRule.AccessRight == AccessRight.ItemRead || accessRule.AccessRight.IsWildcard)
                        {
                            // A creator-owner role in a rule is replaced by the item's creator or
                            // last updater before conversion, so the rule names a real user.
                            SitecoreWebServiceAccount sitecoreWebServiceAccount = CreateSitecoreWebServiceAccountFromAccount(GetRuleAccount(accessRule.Account, scitecoreItem));

                            var readAccessSitecoreRule = new SitecoreWebServiceReadAccessRule
                            {
                                PropagationType = (SitecoreWebServicePropagationType)Enum.Parse(typeof(SitecoreWebServicePropagationType), accessRule.PropagationType.ToString()),
                                Account = sitecoreWebServiceAccount,
                                PermissionType = (SitecoreWebServicePermissionType)Enum.Parse(typeof(SitecoreWebServicePermissionType), accessRule.PermissionType.ToString()),
                                SecurityPermission = (SitecoreWebServiceSecurityPermission)Enum.Parse(typeof(SitecoreWebServiceSecurityPermission), accessRule.SecurityPermission.ToString())
                            };

                            readAccessSitecoreRuleList.Add(readAccessSitecoreRule);
                        }
                    }
                }
                else
                {
                    throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.ItemNotFoundOrAccessDenied(p_ItemIdentifier));
                }
            }

            return readAccessSitecoreRuleList;
        }

        public IEnumerable<string> GetDomainNames()
        {
            using (new SitecoreLogin(Credentials))
            {
                return DomainManager.GetDomainNames();
            }
        }

        /// <summary>
        /// Builds the roles an anonymous visitor of the domain holds: the global everyone role, the
        /// domain's everyone role and the roles assigned to the domain's anonymous user. Each part
        /// is added only when it is non-null.
        /// </summary>
        public IEnumerable<SitecoreWebServiceAccount> GetRolesContainingAnonymous(string p_ExtranetDomainName)
        {
            SitecoreAssert.NotEmpty(p_ExtranetDomainName);

            // We need to use an HashSet to be able to remove duplicate entries.
            var accountsSitecoreRoleList = new HashSet<SitecoreWebServiceAccount>();

            using (new SitecoreLogin(Credentials))
            {
                try
                {
                    // The DomainNotFound exception thrown below is not a ProviderException, so it
                    // passes the catch and reaches the caller unchanged.
                    var domain = Domain.GetDomain(p_ExtranetDomainName);
                    if (domain == null)
                    {
                        throw new SitecoreWebServiceDomainNotFoundException(SitecoreWebServiceMessage.DomainNotFound(p_ExtranetDomainName));
                    }
                    var everyoneRole = RolesInRolesManager.GetEveryoneRole();

                    if (everyoneRole != null)
                    {
                        accountsSitecoreRoleList.Add(CreateSitecoreWebServiceAccountFromAccount(everyoneRole));
                    }
                    var domainEveryoneRole = domain.GetEveryoneRole();

                    if (domainEveryoneRole != null)
                    {
                        accountsSitecoreRoleList.Add(CreateSitecoreWebServiceAccountFromAccount(domainEveryoneRole));
                    }
                    var anonymousUser = domain.GetAnonymousUser();

                    if (anonymousUser != null)
                    {
                        // The false argument asks for direct memberships only, so roles inherited
                        // through other roles are not added.
                        foreach (Role anonymousRole in RolesInRolesManager.GetRolesForUser(anonymousUser, false))
                        {
                            accountsSitecoreRoleList.Add(CreateSitecoreWebServiceAccountFromAccount(anonymousRole));
                        }
                    }
                }
                catch (ProviderException providerException)
                {
                    // Membership-provider failures are rethrown as RoleNotFound and keep the
                    // provider exception as the inner exception.
                    throw new SitecoreWebServiceRoleNotFoundException(SitecoreWebServiceMessage.RolesContainingAnonymousNotFound(p_ExtranetDomainName), providerException);
                }
            }
            return accountsSitecoreRoleList;
        }

        /// <summary>
        /// Returns the direct user members and the directly nested roles of a role; the false
        /// arguments exclude indirect memberships.
        /// </summary>
        public IEnumerable<SitecoreWebServiceAccount> GetRoleMembers(string p_RoleName)
        {
            SitecoreAssert.NotEmpty(p_RoleName);
            // We need to use an HashSet to be able to remove duplicate entries.
            var accountsSitecoreRoleList = new HashSet<SitecoreWebServiceAccount>();

            using (new SitecoreLogin(Credentials))
            {
                // Role.FromName runs before the try, so a ProviderException raised here is not
                // wrapped as RoleNotFound.
                var role = Role.FromName(p_RoleName);
                try
                {
                    // The "deny" "everyone" role gives everyone access to an item, however it also is interpreted as no user having access.
                    // The auto role feature specifically checks for this hardcoded value and simply discards it.
                    if (!p_RoleName.Equals(DENY_EVERYONE_ROLE_NAME, StringComparison.InvariantCultureIgnoreCase))
                    {
                        foreach (var usersInRole in RolesInRolesManager.GetUsersInRole(role, false))
                        {
                            accountsSitecoreRoleList.Add(CreateSitecoreWebServiceAccountFromAccount(usersInRole));
                        }

                        foreach (var rolesInRole in RolesInRolesManager.GetRolesInRole(role, false))
                        {
                            accountsSitecoreRoleList.Add(CreateSitecoreWebServiceAccountFromAccount(rolesInRole));
                        }
                    }
                }
                catch (ProviderException ex)
                {
                    throw new SitecoreWebServiceRoleNotFoundException(SitecoreWebServiceMessage.RoleNotFound(p_RoleName), ex);
                }
            }
            return accountsSitecoreRoleList;
        }

        /// <summary>
        /// Resolves the role by name under the login scope and reports only its IsEveryone flag.
        /// </summary>
        public bool GetIsEveryoneRole(string p_RoleName)
        {
            SitecoreAssert.NotEmpty(p_RoleName);
            bool isEveryone;

            using (new SitecoreLogin(Credentials))
            {
                isEveryone = Role.FromName(p_RoleName).IsEveryone;
            }
            return isEveryone;
        }

        /// <summary>
        /// Reads one page of domain users and returns only administrators, each marked with
        /// AccountUserInfo(true).
        /// </summary>
        public IEnumerable<SitecoreWebServiceAccount> GetAdministratorsForDomain(string p_DomainName, int p_PageIndex, int p_PageSize, out bool p_Done)
        {
            SitecoreAssert.NotEmpty(p_DomainName);

            // We need to use an HashSet to be able to remove duplicate entries.
            var accountsSitecoreRoleList = new HashSet<SitecoreWebServiceAccount>();
            using (new SitecoreLogin(Credentials))
            {
                Domain domain = DomainManager.GetDomain(p_DomainName);
                // p_Done stays true only when the page contains no users at all. A page of 30
                // users with no administrators returns an empty set with p_Done false, so the
                // caller keeps paging until a page comes back empty.
                p_Done = true;

                foreach (User user in domain.GetUsers(p_PageIndex, p_PageSize))
                {
                    p_Done = false;
                    if (user.IsAdministrator)
                    {
                        // Users without a domain get an empty domain name, the same rule
                        // CreateSitecoreWebServiceAccountFromAccount applies.
                        var domainName = user.Domain == null ? "" : user.Domain.Name;
                        accountsSitecoreRoleList.Add(new SitecoreWebServiceAccount(domainName, user.Name, new SitecoreWebServiceAccount.AccountUserInfo(true)));
                    }
                }
            }

            return accountsSitecoreRoleList;
        }

        /// <summary>
        /// Pages through a domain's users without filtering; there is no done flag, so a caller
        /// detects the end by an empty result.
        /// </summary>
        public IEnumerable<SitecoreWebServiceAccount> GetUsersForDomain(string p_DomainName, int p_PageIndex, int p_PageSize)
        {
            SitecoreAssert.NotEmpty(p_DomainName);

            // We need to use an HashSet to be able to remove duplicate entries.
            var accountsSitecoreUserList = new HashSet<SitecoreWebServiceAccount>();

            using (new SitecoreLogin(Credentials))
            {
                var domain = DomainManager.GetDomain(p_DomainName);

                foreach(User user in domain.GetUsers(p_PageIndex, p_PageSize))
                {
                    accountsSitecoreUserList.Add(CreateSitecoreWebServiceAccountFromAccount(user));
                }
            }
            
            return accountsSitecoreUserList;
        }

        /// <summary>
        /// Parses a serialized ItemUri and resolves it through the private GetItem, which can fall
        /// back to the context database. It then returns the item's media stream, or throws
        /// NotAMediaItem for non-media items.
        /// </summary>
        public SitecoreWebServiceBinaryData GetItemBinaryData(string p_ItemUri)
        {
            SitecoreAssert.NotEmpty(p_ItemUri);
            SitecoreWebServiceBinaryData binaryData;
            using (new SitecoreLogin(Credentials))
            {
                var itemUri = new ItemUri(p_ItemUri);

                var item = GetItem(itemUri);
                // The stream is obtained inside the login scope but returned to the caller, which
                // then owns and must dispose it.
                binaryData = GetBinaryDataFromItem(item);
            }
            return binaryData;
        }

        /// <summary>
        /// Resolves the item exactly like GetItemDetails, but returns only its media stream.
        /// </summary>
        public SitecoreWebServiceBinaryData GetItemBinaryData(string p_SiteName, string p_DatabaseName, string p_ItemIdentifier, string p_Language, int p_Version)
        {
            SitecoreAssert.NotEmpty(p_SiteName);
            SitecoreAssert.NotEmpty(p_DatabaseName);
            SitecoreAssert.NotEmpty(p_ItemIdentifier);
            SitecoreWebServiceBinaryData binaryData;
            using (new SitecoreLogin(Credentials))
            {
                var site = GetSite(p_SiteName);
                var database = GetDatabase(p_DatabaseName);
                var language = GetLanguage(p_Language, site);
                var version = GetVersion(p_Version);
                var sitecoreItem = database.GetItem(p_ItemIdentifier, language, version);

                if (sitecoreItem != null)
                {
                    binaryData = GetBinaryDataFromItem(sitecoreItem);
                }
                else
                {
                    throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.ItemNotFoundOrAccessDenied(p_ItemIdentifier));
                }
            }
            return binaryData;
        }

        /// <summary>
        /// Returns history entries through the HistoryEngine wrapper class. It checks first that
        /// the database has a history engine with storage, then that the item exists, and only then
        /// queries. The range is converted to UTC; a DateTime with Unspecified kind is treated as
        /// local time by ToUniversalTime.
        /// </summary>
        public ChangedItem[] GetChangedItems(string p_TargetSite, string p_DatabaseName, string p_ItemIdentifier, DateTime p_FromDate, DateTime p_ToDate)
        {
            SitecoreAssert.NotEmpty(p_TargetSite);
            SitecoreAssert.NotEmpty(p_DatabaseName);
            SitecoreAssert.NotEmpty(p_ItemIdentifier);
            SitecoreAssert.NotNull(p_FromDate);
            SitecoreAssert.NotNull(p_ToDate);
            using (new SitecoreLogin(Credentials))
            {
                var database = GetDatabase(p_DatabaseName);
                if (database.Engines.HistoryEngine == null || database.Engines.HistoryEngine.Storage == null)
                {
                    throw new SitecoreWebServiceHistoryEngineNotConfiguredException(SitecoreWebServiceMessage.HistoryEngineNotConfigured(database.Name));
                }
                var sitecoreItem = database.GetItem(p_ItemIdentifier);
                if (sitecoreItem == null)
                {
                    throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.ItemNotFoundOrAccessDenied(p_ItemIdentifier));
                }

                var from = p_FromDate.ToUniversalTime();
                var to = p_ToDate.ToUniversalTime();
                var historyEngine = new HistoryEngine(p_DatabaseName);
                // GetHistoryEntries is passed as a callback along with the item's lowercased full
                // path and the UTC range.
                return historyEngine.GetHistory(GetHistoryEntries, sitecoreItem.Paths.FullPath.ToLower(), from, to).ToArray();
            }
        }

        /// <summary>
        /// Builds a reference identifier from the raw arguments without validating them; the
        /// constructor runs inside a login scope.
        /// </summary>
        public ContentField.ReferenceIdentifier GetReferenceIdentifier(string p_ItemID, string p_DatabaseName, string p_Language, int p_Version)
        {
            using (new SitecoreLogin(Credentials))
            {
                return new ContentField.ReferenceIdentifier(p_ItemID, p_DatabaseName, p_Language, p_Version);
            }
        }

        /// <summary>
        /// Callback for the history query. It reads raw entries for the range from the named
        /// database's history engine and maps each one to a ChangedItem, storing the action as its
        /// integer value.
        /// </summary>
        private ChangedItem[] GetHistoryEntries(string p_SiteCoreDatabase, DateTime p_From, DateTime p_To)
        {
            var database = GetDatabase(p_SiteCoreDatabase);
            var historyEntryCollection = database.Engines.HistoryEngine.GetHistory(p_From, p_To);
            return historyEntryCollection.Select(
                entry => new ChangedItem(entry.EntryId.ToString(),
                    (int)entry.Action,
                    entry.ItemId.ToString(),
                    entry.ItemLanguage.Name,
                    entry.ItemVersion.Number,
                    entry.ItemPath,
                    entry.UserName,
                    entry.Created,
                    entry.AdditionalInfo))
                .ToArray();
        }

        /// <summary>
        /// Users map to AccountUserInfo with their administrator flag and whether their name equals
        /// the domain's anonymous user name. That comparison is ordinal and case-sensitive. Roles
        /// map to AccountRoleInfo with IsEveryone. Any other account type returns null, which
        /// callers then add to their sets as-is.
        /// </summary>
        private SitecoreWebServiceAccount CreateSitecoreWebServiceAccountFromAccount(Account p_Account)
        {
            SitecoreWebServiceAccount sitecoreWebServiceAccount = null;
            var domainName = p_Account.Domain == null ? "" : p_Account.Domain.Name;

            if (p_Account.AccountType == AccountType.User)
            {
                var user = p_Account as User;
                var isDomainAnonymous = p_Account.Domain != null && p_Account.Domain.AnonymousUserName.Equals(p_Account.Name);
                sitecoreWebServiceAccount = new SitecoreWebServiceAccount(domainName, p_Account.Name, new SitecoreWebServiceAccount.AccountUserInfo
                {
                    IsAdministrator = user.IsAdministrator,
                    IsDomainAnonymous = isDomainAnonymous
                });
            }
            else if (p_Account.AccountType == AccountType.Role)
            {
                var role = (Role)p_Account;

                var accountRoleInfo = new SitecoreWebServiceAccount.AccountRoleInfo(role.IsEveryone);
                sitecoreWebServiceAccount = new SitecoreWebServiceAccount(domainName, role.Name, accountRoleInfo);
            }
            return sitecoreWebServiceAccount;
        }

        /// <summary>
        /// When the rule's account is the creator-owner role, it is swapped for the user named in
        /// the item's CreatedBy statistic, or UpdatedBy when CreatedBy is null. In every other case
        /// the original account is returned.
        /// </summary>
        private Account GetRuleAccount(Account p_Account, Item p_Item)
        {
            SitecoreAssert.NotNull(p_Account);
            Account account = p_Account;
            if (RolesInRolesManager.IsCreatorOwnerRole(p_Account.Name))
            {
                if (p_Item.Statistics != null)
                {
                    if (p_Item.Statistics != null && p_Item.Statistics.CreatedBy != null)
                    {
                        account = Account.FromName(p_Item.Statistics.CreatedBy, AccountType.User);
                    }
                    else if (p_Item.Statistics.UpdatedBy != null)
                    {
                        account = Account.FromName(p_Item.Statistics.UpdatedBy, AccountType.User);
                    }
                }
            }
            return account;
        }

        /// <summary>
        /// Names of the languages defined in the database, in the order the database returns them.
        /// </summary>
        public List<string> GetDatabaseLanguages(string p_DatabaseName)
        {
            SitecoreAssert.NotEmpty(p_DatabaseName);
            List<string> databaseLanguages = new List<string>();
            using (new SitecoreLogin(Credentials))
            {
                var database = GetDatabase(p_DatabaseName);
                databaseLanguages.AddRange(database.Languages.Select(p_Language => p_Language.Name));
            }
            return databaseLanguages;
        }

        /// <summary>
        /// Returns the site's configured default language name, the same value GetLanguage uses
        /// when no language is given.
        /// </summary>
        public string GetDefaultSiteLanguage(string p_TargetSite)
        {
            SitecoreAssert.NotEmpty(p_TargetSite);
            string siteLanguage;
            using (new SitecoreLogin(Credentials))
            {
                var site = GetSite(p_TargetSite);

                siteLanguage = site.Language;
            }
            return siteLanguage;
        }

        /// <summary>
        /// Returns null when the site has no database. An empty or null site name is left for
        /// GetSite's assertion to catch.
        /// </summary>
        public string GetSiteDatabase(string p_TargetSite)
        {
            string siteDatabaseName = null;
            using (new SitecoreLogin(Credentials))
            {
                var site = GetSite(p_TargetSite);

                if (site.Database != null)
                {
                    siteDatabaseName = site.Database.Name;
                }
            }
            return siteDatabaseName;
        }

        /// <summary>
        /// Returns the site's configured start path as a string; no item lookup is done.
        /// </summary>
        public string GetStartPath(string p_TargetSite)
        {
            SitecoreAssert.NotEmpty(p_TargetSite);
            string startPath;
            using (new SitecoreLogin(Credentials))
            {
                var site = GetSite(p_TargetSite);

                startPath = site.StartPath;
            }
            return startPath;
        }

        /// <summary>
        /// Finds the media library root by its fixed Sitecore ID and returns its path. The nested
        /// GetItem call opens its own login scope and throws if the root is missing or not
        /// readable.
        /// </summary>
        public string GetMediaLibraryPath(string p_DatabaseName)
        {
            string mediaLibraryPath;
            using (new SitecoreLogin(Credentials))
            {
                var mediaLibraryItem = GetItem(p_DatabaseName, Sitecore.ItemIDs.MediaLibraryRoot.Guid.ToString());
                mediaLibraryPath = mediaLibraryItem.Paths.Path;
            }
            return mediaLibraryPath;
        }

        /// <summary>
        /// Counts every descendant under the path, not including the start item itself, and returns
        /// 0 when the path does not resolve. GetDescendants builds the whole array, so cost grows
        /// with subtree size.
        /// </summary>
        public int GetItemsCount(string p_DatabaseName, string p_ContentStartPath)
        {
            var totalCount = 0;
            using (new SitecoreLogin(Credentials))
            {
                var database = GetDatabase(p_DatabaseName);
                var startPathItem = database.Items[p_ContentStartPath];
                if (startPathItem != null)
                {
                    var descendants = startPathItem.Axes.GetDescendants();
                    totalCount = descendants.Length;
                }
            }
            return totalCount;
        }

        /// <summary>
        /// Checks that the user exists, then runs the pipeline named by
        /// GetUserMembersArgs.PipelineName, which fills args.Members. If no pipeline is configured,
        /// args.Members is returned untouched, as GetUserMembersArgs initializes it.
        /// </summary>
        public IEnumerable<SitecoreWebServiceMember> GetUserMembers(string p_UserName)
        {
            Precondition.NotEmpty(p_UserName, () => () => p_UserName);

            var args = new GetUserMembersArgs(p_UserName);
            using (new SitecoreLogin(Credentials))
            {
                if (!User.Exists(p_UserName))
                {
                    throw new SitecoreWebServiceUserNotFoundException(SitecoreWebServiceMessage.UserNotFound(p_UserName));
                }

                if (m_GetUserMembersPipeline == null)
                {
                    m_GetUserMembersPipeline = CorePipelineFactory.GetPipeline(GetUserMembersArgs.PipelineName, "");
                }

                if (m_GetUserMembersPipeline != null)
                {
                    m_GetUserMembersPipeline.Run(args);
                }
            }

            return args.Members;
        }

        /// <summary>
        /// Validates paging first, then calls GetUserMembers for each user on the page. Each user
        /// therefore gets its own existence check, nested login scope and pipeline run.
        /// </summary>
        public IEnumerable<SitecoreWebServiceUserMembers> GetUserMembersForDomain(string p_Domain, int p_PageIndex, int p_PageSize)
        {
            Precondition.NotEmpty(p_Domain, () => () => p_Domain);
            Precondition.IsTrue(p_PageIndex >= 0, "The page index must be greater or equal to zero.");
            Precondition.IsTrue(p_PageSize > 0, "The page size must be greater than zero.");

            // The list is pre-sized to the page size, which is the most entries one page can add.
            List<SitecoreWebServiceUserMembers> userMembersList = new List<SitecoreWebServiceUserMembers>(p_PageSize);
            using (new SitecoreLogin(Credentials))
            {
                var domain = Domain.GetDomain(p_Domain);
                var users = domain.GetUsers(p_PageIndex, p_PageSize);

                foreach (var user in users)
                {
                    var userMembers = new SitecoreWebServiceUserMembers
                    {
                        SitecoreUserName = user.Name,
                        Members = new List<SitecoreWebServiceMember>(GetUserMembers(user.Name))
                    };
                    userMembersList.Add(userMembers);
                }
            }

            return userMembersList;
        }

        public bool IsValidCredentials(SitecoreCredentials p_Credentials)
        {
            SitecoreAssert.NotNull(p_Credentials);
            // Logs the domain and user name only; the password is left out of the log.
            s_Logger.Debug(string.Format("IsValidCredentials : Domain = '{0}', Username = '{1}')", p_Credentials.Domain, p_Credentials.Username));
            try
            {
                return System.Web.Security.Membership.ValidateUser(p_Credentials.Domain + @"\" + p_Credentials.Username, p_Credentials.Password);
            }
            catch (Exception ex)
            {
                s_Logger.Error("Unable to validate credentials", ex);
                // A bare throw rethrows the logged exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Full projection used by GetItemDetails. It adds the item's absolute URL, workflow state,
        /// publish flag, nested appearance, help, paths, publishing, runtime-settings and
        /// statistics objects, the derived class's fields, and media details for media items.
        /// </summary>
        private SitecoreWebServiceItem CreateSitecoreItem(SiteContext p_Site, Item p_Item, bool p_IsItemPublished)
        {
            SitecoreAssert.NotNull(p_Site);
            SitecoreAssert.NotNull(p_Item);

            // The URL options force an absolute URL and bind it to the requested site and the
            // item's language.
            var urlOptions = LinkManager.GetDefaultUrlOptions();
            urlOptions.AlwaysIncludeServerUrl = true;
            urlOptions.Site = p_Site;
            urlOptions.Language = p_Item.Language;

            // Retrieve workflow state
            string workflowStateDisplayName = null;
            IWorkflowProvider workProvider = p_Item.Database.WorkflowProvider;
            // The workflow state stays null when there is no workflow provider, no workflow or no
            // current state.
            if (workProvider != null)
            {
                var workflow = workProvider.GetWorkflow(p_Item);
                if (workflow != null)
                {
                    var workflowState = workflow.GetState(p_Item);
                    if (workflowState != null)
                    {
                        workflowStateDisplayName = workflowState.DisplayName;
                    }
                }
            }

            // Retrieve absolute URI of item
            var itemUrl = LinkManager.GetItemUrl(p_Item, urlOptions);
            try
            {
                var uri = new Uri(itemUrl);
                if (p_Item.Paths.IsMediaItem)
                {
                    uri = new Uri(new Uri(uri.GetLeftPart(UriPartial.Authority)), MediaManager.GetMediaUrl((MediaItem)p_Item));
                }
                itemUrl = uri.ToString();
            }
            catch(UriFormatException ex)
            {
                // If parsing fails, the error is logged and the unparsed link is still used as
                // FriendlyUrl.
                s_Logger.Error(string.Format("Unable to parse the url for the item {0}", p_Item.ID), ex);
            }

            var siteCoreItem = new SitecoreWebServiceItem
                {
                    DisplayName = p_Item.DisplayName,
                    Empty = p_Item.Empty,
                    FriendlyUrl = itemUrl,
                    HasChildren = p_Item.HasChildren,
                    HasLayout = ItemHasLayout(p_Item),
                    ID = p_Item.ID.IsNull ? null : p_Item.ID.Guid.ToString(),
                    IsLatestVersion = p_Item.Versions.IsLatestVersion(),
                    IsPublished = p_IsItemPublished,
                    Language = p_Item.Language.Name,
                    Languages = p_Item.Languages.Select(language => language.Name).ToArray(),
                    Locking = p_Item.Locking == null ? null : p_Item.Locking.GetOwner(),
                    Modified = p_Item.Modified,
                    Name = p_Item.Name,
                    OriginatorId = p_Item.OriginatorId.IsNull ? null : p_Item.OriginatorId.Guid.ToString(),
                    ParentID = p_Item.ParentID.IsNull ? null : p_Item.ParentID.Guid.ToString(),
                    TemplateID = p_Item.TemplateID.IsNull ? null : p_Item.TemplateID.Guid.ToString(),
                    TemplateName = p_Item.TemplateName,
                    Uri = p_Item.Uri.Path,
                    Version = p_Item.Version.Number,
                    Versions = p_Item.Versions.GetVersionNumbers().Select(version => version.Number).ToArray(),
                    WorkflowState = workflowStateDisplayName,

                    Appearance = p_Item.Appearance == null ? null : new SitecoreWebServiceItem.ItemAppearance
                    {
                        Hidden = p_Item.Appearance.Hidden,
                        ReadOnly = p_Item.Appearance.ReadOnly
                    },

                    Help = p_Item.Help == null ? null : new SitecoreWebServiceItem.ItemHelp
                    {
                        Link = p_Item.Help.Link,
                        Text = p_Item.Help.Text,
                        ToolTip = p_Item.Help.ToolTip
                    },

                    Paths = p_Item.Paths == null ? null : new SitecoreWebServiceItem.ItemPath
                    {
                        ContentPath = p_Item.Paths.ContentPath,
                        FullPath = p_Item.Paths.FullPath,
                        IsContentItem = p_Item.Paths.IsContentItem,
                        IsFullyQualified = p_Item.Paths.IsFullyQualified,
                        IsMasterPart = p_Item.Paths.IsMasterPart,
                        IsMediaItem = p_Item.Paths.IsMediaItem,
                        LongID = p_Item.Paths.LongID,
                        MediaPath = p_Item.Paths.MediaPath,
                        ParentPath = p_Item.Paths.ParentPath,
                        Path = p_Item.Paths.Path
                    },

                    Publishing = p_Item.Publishing == null ? null : new SitecoreWebServiceItem.ItemPublishing
                    {
                        HideVersion = p_Item.Publishing.HideVersion,
                        NeverPublish = p_Item.Publishing.NeverPublish,
                        PublishDate = p_Item.Publishing.PublishDate,
                        UnpublishDate = p_Item.Publishing.UnpublishDate,
                        ValidFrom = p_Item.Publishing.ValidFrom,
                        ValidTo = p_Item.Publishing.ValidTo
                    },

                    RuntimeSettings = p_Item.RuntimeSettings == null ? null : new SitecoreWebServiceItem.ItemRuntimeSettings
                    {
                        BrowseOnly = p_Item.RuntimeSettings.BrowseOnly,
                        ForceModified = p_Item.RuntimeSettings.ForceModified,
                        Invalid = p_Item.RuntimeSettings.Invalid,
                        IsVirtual = p_Item.RuntimeSettings.IsVirtual,
                        IsExternal = p_Item.RuntimeSettings.IsExternal,
                        OwnerDatabase = p_Item.RuntimeSettings.OwnerDatabase.Name,
                        TemplateDatabase = p_Item.RuntimeSettings.TemplateDatabase.Name,
                        Temporary = p_Item.RuntimeSettings.Temporary
                    },

                    Statistics = p_Item.Statistics == null ? null : new SitecoreWebServiceItem.ItemStatistics
                    {
                        Created = p_Item.Statistics.Created,
                        CreatedBy = p_Item.Statistics.CreatedBy,
                        Revision = p_Item.Statistics.Revision,
                        Updated = p_Item.Statistics.Updated,
                        UpdatedBy = p_Item.Statistics.UpdatedBy
                    },

                    Fields = FindItemFields(p_Site, p_Item, true).ToArray()

                };

            // Media items also get their alt text, extension, name, metadata pairs and MIME type,
            // but no stream; streams come only from the GetItemBinaryData methods.
            if (p_Item.Paths != null && p_Item.Paths.IsMediaItem)
            {
                var mediaItem = (MediaItem)p_Item;
                siteCoreItem.BinaryData = new SitecoreWebServiceItem.ItemBinaryData
                {
                    Alt = mediaItem.Alt,
                    Extension = mediaItem.Extension,
                    FileName = mediaItem.Name,
                    Metadata = mediaItem.GetMetaData().Select(p_Metadata => new SitecoreWebServiceItem.ItemBinaryData.MetadataKeyValue(p_Metadata.Key, p_Metadata.Value)).ToArray(),
                    MimeType = mediaItem.MimeType
                };
            }

            return siteCoreItem;
        }

        /// <summary>
        /// Throws NotAMediaItem via GetMediaItem before any stream is opened.
        /// </summary>
        private SitecoreWebServiceBinaryData GetBinaryDataFromItem(Item p_Item)
        {
            var mediaItem = GetMediaItem(p_Item);

            return new SitecoreWebServiceBinaryData
            {
                BinaryStream = mediaItem.GetMediaStream()
            };
        }

        /// <summary>
        /// The first successful call fixes the device list for the process. The list comes from the
        /// context content database, or the context database when that is null, and is used for
        /// items from any database.
        /// </summary>
        private static IEnumerable<DeviceItem> GetDevices()
        {
            if (s_Devices == null)
            {
                var database = Sitecore.Context.ContentDatabase ?? Sitecore.Context.Database;
                if (database != null)
                {
                    s_Devices = database.Resources.Devices.GetAll();
                }
            }

            return s_Devices;
        }

        /// <summary>
        /// Casts to MediaItem only for items under the media path; any other item throws
        /// NotAMediaItem with the item ID in the message.
        /// </summary>
        private MediaItem GetMediaItem(Item p_Item)
        {
            MediaItem mediaItem;
            if (p_Item.Paths != null && p_Item.Paths.IsMediaItem)
            {
                mediaItem = (MediaItem)p_Item;
            }
            else
            {
                throw new SitecoreWebServiceNotAMediaItemException(SitecoreWebServiceMessage.NotAMediaItem(p_Item.ID.ToString()));
            }

            return mediaItem;
        }

        /// <summary>
        /// Double-checked lookup: the first TryGetValue runs without locking, and the lock is taken
        /// only on a miss. The second check inside the lock keeps two threads from both probing the
        /// same name.
        /// </summary>
        private bool DatabaseExists(string p_DatabaseName)
        {
            bool exists;

            if (!s_Databases.TryGetValue(p_DatabaseName, out exists))
            {
                // Double-lock mechanism to ensure that there are no concurrent writes.
                lock (s_Databases)
                {
                    if (!s_Databases.TryGetValue(p_DatabaseName, out exists))
                    {
                        exists = DoCheckIfDatabaseExists(p_DatabaseName);
                        s_Databases[p_DatabaseName] = exists;
                    }
                }
            }

            return exists;
        }

        /// <summary>
        /// Any exception from Factory.GetDatabase counts as not existing and is logged at debug
        /// level only.
        /// </summary>
        private bool DoCheckIfDatabaseExists(string p_DatabaseName)
        {
            bool exists;

            try
            {
                s_Logger.Debug(string.Format("Trying to get database \"{0}\".", p_DatabaseName));
                var database = Factory.GetDatabase(p_DatabaseName);
                exists = database != null;
            }
            catch
            {
                s_Logger.Debug(string.Format("The database \"{0}\" does not exist.", p_DatabaseName));
                exists = false;
            }

            return exists;
        }

        /// <summary>
        /// Read on every call, so a configuration change is picked up without a restart.
        /// </summary>
        private bool IsDatabaseFallbackEnabled()
        {
            return Settings.GetBoolSetting(ENABLE_DATABASE_FALLBACK_SETTING_NAME, ENABLE_DATABASE_FALLBACK_DEFAULT_VALUE);
        }

        /// <summary>
        /// When fallback is on and the URI's database does not exist, the item is loaded from the
        /// context content database, or the context database, keeping the same ID, language and
        /// version. With fallback off, a missing database throws DatabaseNotFound from GetDatabase.
        /// </summary>
        private Item GetItem(ItemUri p_ItemUri)
        {
            var effectiveItemUri = p_ItemUri;
            if (IsDatabaseFallbackEnabled() && !DatabaseExists(p_ItemUri.DatabaseName))
            {
                var db = Sitecore.Context.ContentDatabase ?? Sitecore.Context.Database;
                effectiveItemUri = new ItemUri(p_ItemUri.ItemID, p_ItemUri.Language, p_ItemUri.Version, db);
                s_Logger.Debug(string.Format("Database \"{0}\" is invalid. Attempting to load item from \"{1}\" instead.", p_ItemUri.DatabaseName, effectiveItemUri));    
            }

            var database = GetDatabase(effectiveItemUri.DatabaseName);
            var item = database.GetItem(effectiveItemUri.ItemID, effectiveItemUri.Language, effectiveItemUri.Version);
            if (item == null)
            {
                // The message names the effective URI, which after a fallback refers to the
                // substituted database.
                throw new SitecoreWebServiceItemNotFoundOrAccessDeniedException(SitecoreWebServiceMessage.ItemNotFoundOrAccessDenied(effectiveItemUri.ToString()));
            }

            return item;
        }
    }
}
