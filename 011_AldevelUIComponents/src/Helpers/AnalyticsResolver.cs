/*
 * Decides for each request whether usage analytics should run. AnalyticsEnabled is true only when
 * all four checks pass: the licence feature, not being in the page editor, the user agent, and
 * matching databases. The checks run in that order, and && stops at the first failure, so later
 * lookups such as the site context are skipped once an earlier check fails. The collaborators are
 * injected once and held read-only. Nothing is cached, so every read re-evaluates against the
 * current request.
 */
using Aldevel.Framework.Http;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Sites;

namespace Aldevel.UI.Components.Helpers
{
  public class AnalyticsResolver : IAnalyticsResolver
  {
    private readonly IHttpContextProvider m_HttpContextProvider;
    private readonly IHttpRequestUserAgentResolver m_HttpRequestUserAgentResolver;
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ILicenseManager m_LicenseManager;
    private readonly ISitecoreContextDatabaseProvider m_SitecoreContextDatabaseProvider;
    private readonly ISiteContextFactory m_SiteContextFactory;

    public bool AnalyticsEnabled
    {
      get
      {
        return LicenseIsValid() && IsNotInExperienceEditor() && IsNotAldevelUserAgent() && HasMatchingDatabase();
      }
    }

    public AnalyticsResolver(IHttpContextProvider p_HttpContextProvider,
                          IHttpRequestUserAgentResolver p_HttpRequestUserAgentResolver,
                          ISitecoreContext p_SitecoreContext,
                          ILicenseManager p_LicenseManager,
                          ISitecoreContextDatabaseProvider p_SitecoreContextDatabaseProvider,
                          ISiteContextFactory p_SiteContextFactory)
    {
      // Every dependency is required; the checks below dereference each one without null tests.
      Precondition.NotNull(() => p_HttpContextProvider);
      Precondition.NotNull(() => p_HttpRequestUserAgentResolver);
      Precondition.NotNull(() => p_SitecoreContext);
      Precondition.NotNull(() => p_LicenseManager);
      Precondition.NotNull(() => p_SitecoreContextDatabaseProvider);
      Precondition.NotNull(() => p_SiteContextFactory);

      m_HttpContextProvider = p_HttpContextProvider;
      m_HttpRequestUserAgentResolver = p_HttpRequestUserAgentResolver;
      m_SitecoreContext = p_SitecoreContext;
      m_LicenseManager = p_LicenseManager;
      m_SitecoreContextDatabaseProvider = p_SitecoreContextDatabaseProvider;
      m_SiteContextFactory = p_SiteContextFactory;
    }

    private bool IsNotAldevelUserAgent()
    {
      var httpContext = m_HttpContextProvider.GetCurrent();
      // With no current HTTP context this returns false, so analytics stays off outside a request;
      // the user-agent test is only reached when a context exists.
      return httpContext != null && !m_HttpRequestUserAgentResolver.IsAldevelUserAgent(httpContext.Request.UserAgent);
    }

    private bool IsNotInExperienceEditor()
    {
      // Editing and previewing are checked separately, and both must be off.
      return !m_SitecoreContext.IsEditingInPageEditor() && !m_SitecoreContext.IsPreviewingInPageEditor();
    }

    private bool LicenseIsValid()
    {
      return m_LicenseManager.IsFeatureEnabled(LicenseFeature.UsageAnalytics);
    }

    /// <summary>
    /// Compares the databases configured on the analytics site with the current context's
    /// databases. If both are configured, both names must match. If only the content database is
    /// configured, only it is compared. Otherwise the plain database is compared, which yields
    /// false when it is null. Example: the site has content database "web" and no Database, so
    /// "web" is compared with the current content database name.
    /// </summary>
    private bool HasMatchingDatabase()
    {
      var siteContext = m_SiteContextFactory.GetSiteContext(Aldevel.Framework.AldevelConstants.ANALYTICS_SITE_NAME);

      bool isDatabaseConfigured = IsDatabaseConfigured(siteContext);
      bool isContentDatabaseConfigured = IsContentDatabaseConfigured(siteContext);

      if (isDatabaseConfigured && isContentDatabaseConfigured)
      {
        return BothSiteDatabasesAreMatching(siteContext, m_SitecoreContextDatabaseProvider);
      }

      if (isContentDatabaseConfigured)
      {
        return
          DatabaseNameMatches(siteContext.ContentDatabase,
                              m_SitecoreContextDatabaseProvider.GetCurrentContentDatabaseName());
      }

      return DatabaseNameMatches(siteContext.Database, m_SitecoreContextDatabaseProvider.GetCurrentDatabaseName());
    }

    /// <summary>
    /// A database counts as configured only when it exists and has a non-empty name.
    /// </summary>
    private bool IsDatabaseConfigured(ISiteContext p_SiteContext)
    {
      return p_SiteContext.Database != null && !string.IsNullOrEmpty(p_SiteContext.Database.Name);
    }

    private bool IsContentDatabaseConfigured(ISiteContext p_SiteContext)
    {
      return p_SiteContext.ContentDatabase != null && !string.IsNullOrEmpty(p_SiteContext.ContentDatabase.Name);
    }

    private bool BothSiteDatabasesAreMatching(ISiteContext p_SiteContext, ISitecoreContextDatabaseProvider p_SitecoreContextDatabaseProvider)
    {
      return
        DatabaseNameMatches(p_SiteContext.Database, p_SitecoreContextDatabaseProvider.GetCurrentDatabaseName()) &&
        DatabaseNameMatches(p_SiteContext.ContentDatabase, p_SitecoreContextDatabaseProvider.GetCurrentContentDatabaseName());
    }

    private bool DatabaseNameMatches(IDatabaseWrapper p_Database, string p_Name)
    {
      // A null database never matches; names compare ignoring case, so "Web" matches "web".
      return p_Database != null && p_Database.Name.EqualsIgnoreCase(p_Name);
    }
  }
}
