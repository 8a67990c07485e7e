/*
 * Decides whether analytics tracking should run for the current request, and supplies the values a
 * page needs for it: page name, full item path, site name, user name and a fixed endpoint path.
 * The on/off decision combines a caller-supplied user flag, a user-agent test made through the
 * resolver, and a comparison of the analytics site's configured databases with the current context
 * databases. A chain of constructors fills each omitted trailing dependency with a default, ending
 * in the four-argument constructor that checks and stores them. The item and site getters read
 * from the context passed to each call rather than from stored state.
 */
#region

using System;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Http;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;

#endregion

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AnalyticsModel : IAnalyticsModel
    {
        #region Fields

        private readonly ISiteContextFactory m_SiteContextFactory;
        private readonly IHttpRequestUserAgentResolver m_HttpRequestUserAgentResolver;
        private readonly HttpContextBase m_HttpContextBase;
        /// <summary>
        /// Supplies the current database and content database names that the analytics site's
        /// configured databases are compared against.
        /// </summary>
        private readonly ISitecoreContextDatabaseProvider m_SitecoreContextDatabaseProvider;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// HttpContextWrapper rejects a null context, so this overload has to run while a request
        /// is in progress.
        /// </summary>
        public AnalyticsModel()
            : this(new HttpContextWrapper(System.Web.HttpContext.Current), new SiteContextFactoryWrapper(), new HttpRequestUserAgentResolver(), new SitecoreContextDatabaseProvider())
        {
        }

        public AnalyticsModel(HttpContextBase p_HttpContextBase)
            : this(p_HttpContextBase, new SiteContextFactoryWrapper(), new HttpRequestUserAgentResolver(), new SitecoreContextDatabaseProvider())
        {
        }

        public AnalyticsModel(HttpContextBase p_HttpContextBase, ISiteContextFactory p_SiteContextFactory)
            : this(p_HttpContextBase, p_SiteContextFactory, new HttpRequestUserAgentResolver(), new SitecoreContextDatabaseProvider())
        {
        }

        public AnalyticsModel(HttpContextBase p_HttpContextBase, ISiteContextFactory p_SiteContextFactory, IHttpRequestUserAgentResolver p_RequestUserAgentResolver)
            : this(p_HttpContextBase, p_SiteContextFactory, p_RequestUserAgentResolver, new SitecoreContextDatabaseProvider())
        {
        }

        /// <summary>
        /// All four dependencies are checked before any field is assigned, so a rejected argument
        /// leaves no half-built object behind.
        /// </summary>
        public AnalyticsModel(HttpContextBase p_HttpContextBase, ISiteContextFactory p_SiteContextFactory, IHttpRequestUserAgentResolver p_RequestUserAgentResolver, ISitecoreContextDatabaseProvider p_SitecoreContextDatabaseProvider)
        {
            Precondition.NotNull(p_HttpContextBase, () => p_HttpContextBase);
            Precondition.NotNull(p_SiteContextFactory, () => p_SiteContextFactory);
            Precondition.NotNull(p_RequestUserAgentResolver, () => p_RequestUserAgentResolver);
            Precondition.NotNull(p_SitecoreContextDatabaseProvider, () => p_SitecoreContextDatabaseProvider);

            m_HttpContextBase = p_HttpContextBase;
            m_SiteContextFactory = p_SiteContextFactory;
            m_HttpRequestUserAgentResolver = p_RequestUserAgentResolver;
            m_SitecoreContextDatabaseProvider = p_SitecoreContextDatabaseProvider;
        }

        #endregion Constructors

        #region Methods

        public bool AreAnalyticsEnabled(bool p_HasUserEnabledAnalytics, ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            // All three must hold. The user-agent check runs before the site lookup, so requests
            // from the Aldevel agent never reach the site factory.
            return p_HasUserEnabledAnalytics && !IsAldevelUserAgent() && IsContextAnalyticsEnabled(p_SitecoreContext);
        }

        /// <summary>
        /// The context item and its name both go through Precondition before the name is returned,
        /// so an item with an empty name is not handed out as a page name.
        /// </summary>
        public string GetAnalyticsCurrentPageName(ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            var item = p_SitecoreContext.GetItem();
            Precondition.NotNull(item, () => item);
            Precondition.NotEmpty(item.Name, () => item.Name);
            return item.Name;
        }

        /// <summary>
        /// Paths is checked on its own before FullPath is read, so a missing Paths object is caught
        /// by Precondition instead of failing on the dereference.
        /// </summary>
        public string GetAnalyticsCurrentPageFullPath(ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            var item = p_SitecoreContext.GetItem();
            Precondition.NotNull(item, () => item);
            Precondition.NotNull(item.Paths, () => item.Paths);
            Precondition.NotEmpty(item.Paths.FullPath, () => item.Paths.FullPath);
            return item.Paths.FullPath;
        }

        public string GetAnalyticsCurrentSiteName(ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            var siteContext = p_SitecoreContext.GetCurrentSite();
            Precondition.NotNull(siteContext, () => siteContext);
            Precondition.NotEmpty(siteContext.Name, () => siteContext.Name);
            return siteContext.Name;
        }

        /// <summary>
        /// A constant relative path that is the same for every site and request.
        /// </summary>
        public string GetAnalyticsEndpoint()
        {
            return "/aldevel/rest/coveoanalytics";
        }

        public string GetAnalyticsUserName()
        {
            // A request with no principal yields an empty string instead of a null name.
            if (m_HttpContextBase.User == null)
            {
                return "";
            }
            return m_HttpContextBase.User.Identity.Name;
        }

        /// <summary>
        /// Returns false whenever the factory finds no site under that name, without consulting the
        /// database provider.
        /// </summary>
        public bool IsContextAnalyticsEnabled(ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            var isContextAnalyticsEnabled = false;
            // Tracking is off unless the site named ANALYTICS_SITE_NAME exists and its databases match
            // the current ones.
            var analyticsSiteContext = m_SiteContextFactory.GetSiteContext(Aldevel.Framework.AldevelConstants.ANALYTICS_SITE_NAME);
            if (analyticsSiteContext != null)
            {
                isContextAnalyticsEnabled = HasMatchingDatabase(analyticsSiteContext, m_SitecoreContextDatabaseProvider);
            }
            return isContextAnalyticsEnabled;
        }

        /// <summary>
        /// Chooses what to compare from what the site configures. Example: Database "web" with no
        /// ContentDatabase gives dataBaseConfigured true and contentDatabaseConfigured false, so
        /// only "web" is compared with the current database name. If both are configured, both must
        /// match.
        /// </summary>
        private bool HasMatchingDatabase(ISiteContext p_SiteContext, ISitecoreContextDatabaseProvider p_SitecoreContextDatabaseProvider)
        {
            var dataBaseConfigured = IsDatabaseConfigured(p_SiteContext);
            var contentDatabaseConfigured = IsContentDatabaseConfigured(p_SiteContext);
            if (dataBaseConfigured && contentDatabaseConfigured)
            {
                return BothSiteDatabasesAreMatching(p_SiteContext, p_SitecoreContextDatabaseProvider);
            }
            if (contentDatabaseConfigured)
            {
                // Only the content database is configured here, so the site's Database setting is
                // ignored.
                return DatabaseNameMatches(p_SiteContext.ContentDatabase, p_SitecoreContextDatabaseProvider.GetCurrentContentDatabaseName());
            }
            // Reached when only Database is configured or when neither is; in the latter case a
            // null Database makes this false.
            return DatabaseNameMatches(p_SiteContext.Database, p_SitecoreContextDatabaseProvider.GetCurrentDatabaseName());
        }

        private bool IsContentDatabaseConfigured(ISiteContext p_SiteContext)
        {
            return p_SiteContext.ContentDatabase != null && !string.IsNullOrEmpty(p_SiteContext.ContentDatabase.Name);
        }

        private bool IsDatabaseConfigured(ISiteContext p_SiteContext)
        {
            return p_SiteContext.Database != null && !string.IsNullOrEmpty(p_SiteContext.Database.Name);
        }

        private bool BothSiteDatabasesAreMatching(ISiteContext p_SiteContext, ISitecoreContextDatabaseProvider p_SitecoreContextDatabaseProvider)
        {
            return DatabaseNameMatches(p_SiteContext.Database, p_SitecoreContextDatabaseProvider.GetCurrentDatabaseName()) && DatabaseNameMatches(p_SiteContext.ContentDatabase, p_SitecoreContextDatabaseProvider.GetCurrentContentDatabaseName());
        }

        private bool DatabaseNameMatches(IDatabaseWrapper p_Database, string p_Name)
        {
            // A null database never matches, and names are compared ignoring case, so "Web"
            // matches "web".
            return p_Database != null && StringUtilities.EqualsIgnoreCase(p_Database.Name, p_Name);
        }

        private bool IsAldevelUserAgent()
        {
            // Reads the user agent from the stored request context, and leaves the decision about
            // which agents count to the resolver.
            return m_HttpRequestUserAgentResolver.IsAldevelUserAgent(m_HttpContextBase.Request.UserAgent);
        }

        #endregion Methods
    }
}
