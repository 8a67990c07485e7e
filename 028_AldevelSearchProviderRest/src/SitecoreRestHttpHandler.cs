/*
 * Per-index reverse-proxy handler for search REST calls, built on ProxyHttpHandler. It keeps no
 * configuration of its own: Configuration and IndexConfiguration live on the injected base
 * handler, which also processes each request before the proxy logic, resolves search identities
 * and transforms the response stream. OnInitializeSettings copies endpoint settings, URIs and
 * license-derived query quotas onto the proxy, so Configuration must be set before it runs.
 * License details come through GetLicenseDetailsOrNull, and a missing license is treated as no
 * license data rather than as an error.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compression;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Http;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Rest.Extensions;
using Aldevel.SearchProvider.Rest.Pipelines;
using Aldevel.Search.Api.Proxy;

namespace Aldevel.SearchProvider.Rest
{
  [ExcludeFromCodeCoverage]
  public class SitecoreRestHttpHandler : ProxyHttpHandler
  {
    # region Fields

    /// <summary>
    /// Holds the configuration state read through Configuration and IndexConfiguration, and does
    /// the per-request work this class delegates.
    /// </summary>
    private readonly IBaseSitecoreRestHttpHandler m_BaseHttpHandler;

    private readonly IRestHttpHandlerUtilities m_HttpHandlerUtilities;

    /// <summary>
    /// Queried on each call to GetLicenseDetailsOrNull, so settings initialization and every
    /// identity lookup reach the license manager.
    /// </summary>
    private readonly ILicenseManager m_LicenseManager;
    
    # endregion

    # region Ctors

    /// <summary>
    /// Wires concrete collaborators for use without injection; the license manager is the shared
    /// LicenseManagerSingleton instance.
    /// </summary>
    public SitecoreRestHttpHandler() : this(
      new BaseSitecoreRestHttpHandler(
        new AuthenticationManagerWrapper(),
        new CompressedStreamHandler(),
        new IdentityConverter(),
        new PipelineRunnerHandler(new PipelineRunner()),
        new AldevelIndexFetcher()
        ),
      new RestHttpHandlerUtilities(),
      LicenseManagerSingleton.LicenseManager)
    {
    }

    /// <summary>
    /// Each dependency goes through Precondition.NotNull before being stored, since later members
    /// dereference these fields without further checks.
    /// </summary>
    public SitecoreRestHttpHandler(
      [NotNull] IBaseSitecoreRestHttpHandler p_BaseHttpHandler,
      [NotNull] IRestHttpHandlerUtilities p_RestHttpHandlerUtilities,
      [NotNull] ILicenseManager p_LicenseManager)
    {
      Precondition.NotNull(p_BaseHttpHandler, () => p_BaseHttpHandler);
      Precondition.NotNull(p_RestHttpHandlerUtilities, () => p_RestHttpHandlerUtilities);
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

      s_Logger.TraceEntering(".ctor");

      m_BaseHttpHandler = p_BaseHttpHandler;
      m_HttpHandlerUtilities = p_RestHttpHandlerUtilities;
      m_LicenseManager = p_LicenseManager;

      s_Logger.TraceExiting(".ctor");
    }

    #endregion

    #region Properties

    /// <summary>
    /// Pass-through to the base handler; OnInitializeSettings dereferences it, so it must be
    /// non-null by the time settings are initialized.
    /// </summary>
    public RestEndpointConfiguration Configuration
    {
      get { return m_BaseHttpHandler.Configuration; }
      set { m_BaseHttpHandler.Configuration = value; }
    }

    public AldevelIndexConfiguration IndexConfiguration
    {
      get
      {
        return m_BaseHttpHandler.IndexConfiguration;
      }
      set 
      { 
        m_BaseHttpHandler.IndexConfiguration = value; 
      }
    }

    #endregion

    #region Methods

    protected override void OnInitializeSettings()
    {
      s_Logger.TraceEntering("OnInitializeSettings");

      // The base runs first, so the assignments below come after anything it sets on the same
      // properties and take precedence.
      base.OnInitializeSettings();
      InitializeLicenseSettings();
      InitializeRestSettings();
      InitializeUriSettings();

      MaximumQueryRateLimitLatency = Configuration.MaximumQueryRateLimitLatency;

      SecurityProvider = GetSecurityProviderName();

      s_Logger.TraceExiting("OnInitializeSettings");
    }

    private void InitializeLicenseSettings()
    {
      s_Logger.TraceEntering("InitializeLicenseSettings");

      ILicenseDetails licenseDetails = GetLicenseDetailsOrNull();
      // A positive per-org quota in configuration wins; otherwise the general QueryRateLimit is
      // used. The suggest limit on the next line falls back to that same QueryRateLimit, not a
      // suggest-specific value.
      int configurationQueryRateLimit = Configuration.QueryQuotaPerOrgLimit > 0 ? Configuration.QueryQuotaPerOrgLimit : Configuration.QueryRateLimit; 
      int configurationQuerySuggestRateLimit = Configuration.QuerySuggestQuotaPerOrgLimit > 0 ? Configuration.QuerySuggestQuotaPerOrgLimit : Configuration.QueryRateLimit; 

      // With no license details none of the five properties is assigned, and they keep their
      // earlier values.
      if (licenseDetails != null)
      {
        IsQuerySuggestEnabled = licenseDetails.IsAnalyticsLoggingEnabled;
        IsQueryQuotaPerOrgLimited = licenseDetails.QueryQuotaPerOrgLimit  > 0 || configurationQueryRateLimit > 0;
        IsQuerySuggestQuotaPerOrgLimited = licenseDetails.QuerySuggestQuotaPerOrgLimit > 0 || configurationQuerySuggestRateLimit > 0;
        QueryQuotaPerOrgLimit = GetQueryRateLimit(IsQueryQuotaPerOrgLimited, licenseDetails.QueryQuotaPerOrgLimit, configurationQueryRateLimit);
        QuerySuggestQuotaPerOrgLimit = GetQueryRateLimit(IsQuerySuggestQuotaPerOrgLimited, licenseDetails.QuerySuggestQuotaPerOrgLimit, configurationQuerySuggestRateLimit);
      }

      s_Logger.Debug
        (
          string.Format("{0}: {1}, ", "QueryQuotaPerOrgLimit", QueryQuotaPerOrgLimit) +
          string.Format("{0}: {1}, ", "QuerySuggestQuotaPerOrgLimit", QuerySuggestQuotaPerOrgLimit) +
          string.Format("{0}: {1}, ", "IsQuerySuggestEnabled", IsQuerySuggestEnabled) +
          string.Format("{0}: {1}, ", "IsQueryQuotaPerOrgLimited", IsQueryQuotaPerOrgLimited) +
          string.Format("{0}: {1}, ", "IsQuerySuggestQuotaPerOrgLimited", IsQuerySuggestQuotaPerOrgLimited) +
          string.Format("{0}: {1}, ", "IsQueryQuotaPerOrgLimited", IsQueryQuotaPerOrgLimited) +
          string.Format("{0}: {1}", "IsQuerySuggestQuotaPerOrgLimited", IsQuerySuggestQuotaPerOrgLimited)
         );

      s_Logger.TraceExiting("InitializeLicenseSettings");
    }

    private void InitializeRestSettings()
    {
      s_Logger.TraceEntering("InitializeRestSettings");

      // Each setting overrides the proxy's value only when configured; an empty string, or a
      // TimeSpan equal to its zero default, leaves the existing value in place.
      if (!string.IsNullOrEmpty(Configuration.ApiKey))
      {
        ApiKey = Configuration.ApiKey;
      }

      if (!string.IsNullOrEmpty(Configuration.OrganizationId))
      {
        OrganizationId = Configuration.OrganizationId;
      }

      if (Configuration.RequestTimeout != default(TimeSpan))
      {
        RequestTimeout = Configuration.RequestTimeout;
      }

      if (Configuration.SearchTokenExpiration != default(TimeSpan))
      {
        SearchTokenExpiration = Configuration.SearchTokenExpiration;
      }

      s_Logger.TraceExiting("InitializeRestSettings");
    }

    private void InitializeUriSettings()
    {
      s_Logger.TraceEntering("InitializeUriSettings");

      // The configured SearchApiUri feeds both SearchApiUri and CloudSearchApiUri below. A
      // malformed URI makes TryCreateUri rethrow, which aborts settings initialization after a
      // warning.
      if (!string.IsNullOrEmpty(Configuration.SearchApiUri))
      {
        SearchApiUri = TryCreateUri(Configuration.SearchApiUri);
      }

      if (!string.IsNullOrEmpty(Configuration.AnalyticsUri))
      {
        AnalyticsUri = TryCreateUri(Configuration.AnalyticsUri);
      }

      if (!string.IsNullOrEmpty(Configuration.SearchApiUri))
      {
        CloudSearchApiUri = TryCreateUri(Configuration.SearchApiUri);
      }

      s_Logger.TraceExiting("InitializeUriSettings");
    }

    protected override void OnReverseProxyRequest(IHttpContext p_Context)
    {
      s_Logger.TraceEntering("OnReverseProxyRequest");
      Precondition.NotNull(p_Context, () => p_Context);

      s_Logger.Debug("OnReverseProxyRequest");

      // The injected handler processes the context first, then the inherited proxy logic runs on
      // the same context.
      m_BaseHttpHandler.HandleRequest(p_Context);
      base.OnReverseProxyRequest(p_Context);

      s_Logger.TraceExiting("OnReverseProxyRequest");
    }

    /// <summary>
    /// The name is resolved for the current IndexName. A AldevelSearchProviderException does not
    /// stop initialization; the method returns a placeholder text and logs the error.
    /// </summary>
    protected virtual string GetSecurityProviderName()
    {
      s_Logger.TraceEntering("GetSecurityProviderName");
      string securityProvider;
      
      // Only AldevelSearchProviderException is caught; any other exception from the base handler
      // propagates to OnInitializeSettings.
      try
      {
        securityProvider = m_BaseHttpHandler.GetSecurityProviderName(IndexName);
        s_Logger.Info("Security provider: " + securityProvider + " for index " + IndexName + ".");
      }
      catch(AldevelSearchProviderException exception)
      {
        securityProvider = "Security provider unavailable.";
        s_Logger.Error("Security provider unavailable", exception);
      }

      s_Logger.TraceExiting("GetSecurityProviderName");
      return securityProvider;
    }

    protected override UserID[] GetUserIdentities(IHttpContext p_Context)
    {
      s_Logger.TraceEntering("GetUserIdentities");
      Precondition.NotNull(p_Context, () => p_Context);

      // Starts empty so that, when Sitecore identities are not wanted, the base handler still
      // receives a non-null array.
      UserID[] userIds = new UserID[0];

      if (ShouldAddSitecoreIdentity())
      {
        userIds = base.GetUserIdentities(p_Context);
      }

      // Called in every case, and its return value replaces the list, so the final identities
      // always come from the base handler.
      userIds = m_BaseHttpHandler.GetSearchUserIdentities(userIds, IndexName);

      s_Logger.TraceExiting("GetUserIdentities");
      return userIds;
    }

    protected override void StreamResponse(IHttpResponse p_Response, Stream p_Stream)
    {
      Precondition.NotNull(p_Response, () => p_Response);
      Precondition.NotNull(p_Stream, () => p_Stream);

      Stream proccessedStream = null;
      // The transformed stream is owned here and disposed in finally even if streaming throws; the
      // incoming p_Stream is not disposed by this method. If the transform itself throws, the
      // variable is still null and nothing is disposed.
      try
      {
        proccessedStream = m_BaseHttpHandler.TransformResponseStream(p_Response, p_Stream, CreateProcessRestPipelineArguments);

        base.StreamResponse(p_Response, proccessedStream);
      }
      finally
      {
        if (proccessedStream != null)
        {
          proccessedStream.Dispose();
        }
      }
    }

    protected virtual AldevelProcessRestJsonResponseArgs CreateProcessRestPipelineArguments(string p_JsonResponse)
    {
      s_Logger.TraceEntering("CreateProcessRestPipelineArguments");

      // The request comes from System.Web.HttpContext.Current rather than a passed-in context, so
      // a current HTTP context must exist whenever this callback runs.
      System.Web.HttpRequest request = System.Web.HttpContext.Current.Request;
      
      IItem item = m_HttpHandlerUtilities.GetItemFromQueryString(request.QueryString);
      ISiteContext site = m_HttpHandlerUtilities.GetSiteContextFromQueryString(request.QueryString);

      AldevelProcessRestJsonResponseArgs args = new AldevelProcessRestJsonResponseArgs(p_JsonResponse, item, site);
      
      s_Logger.TraceExiting("CreateProcessRestPipelineArguments");
      return args;
    }

    /// <summary>
    /// No index or security configuration gives true; IndexPermissions false gives false;
    /// IndexPermissions true gives true when license details are unavailable or allow security
    /// provider creation, so a license that disallows creation gives false. License details are
    /// fetched even on paths that ignore them.
    /// </summary>
    private bool ShouldAddSitecoreIdentity()
    {
      ILicenseDetails licenseDetails = GetLicenseDetailsOrNull();
      if (IndexConfiguration != null && IndexConfiguration.SecurityConfiguration != null)
      {
        if(IndexConfiguration.SecurityConfiguration.IndexPermissions)
        {
          return (licenseDetails == null) || (licenseDetails.IsSecurityProviderCreationAllowed);
        }
        return false;
      }
      return true;
    }

    /// <summary>
    /// Without a positive configuration limit the result is half the license limit by integer
    /// division: license 1000 gives 500, 999 gives 499, 0 gives 0. With a positive configuration
    /// limit and the flag set, the smaller value wins: license 1000 and configuration 300 give 300;
    /// with the flag clear, configuration 300 is used as is.
    /// </summary>
    private int GetQueryRateLimit(bool p_IsLicenseQueryRateLimited, int p_LicenseLimit, int p_ConfigurationLimit)
    {
      int queryRateLimit = p_LicenseLimit / 2;

      if (p_ConfigurationLimit > 0)
      {
        queryRateLimit = p_IsLicenseQueryRateLimited ?
          Math.Min(p_ConfigurationLimit, p_LicenseLimit) :
          p_ConfigurationLimit;
      }

      return queryRateLimit;
    }

    /// <summary>
    /// Any exception from the license manager is logged and swallowed; the resulting null means no
    /// license data, which InitializeLicenseSettings skips and ShouldAddSitecoreIdentity treats as
    /// permission.
    /// </summary>
    private ILicenseDetails GetLicenseDetailsOrNull()
    {
      ILicenseDetails licenseDetails = null;

      try
      {
        licenseDetails = m_LicenseManager.GetLicenseDetails();

      }
      catch(Exception exception)
      {
        s_Logger.Error("An error has occurred while trying to retrieve Aldevel license.", exception);
      }

      return licenseDetails;
    }

    private Uri TryCreateUri(string p_Uri)
    {
      try
      {
        return new Uri(p_Uri);
      }
      catch(UriFormatException)
      {
        s_Logger.Warn("The format of the URI could not be determined: '" + p_Uri + "'.");
        // throw; rethrows the original UriFormatException with its stack trace, so the method only
        // adds a warning naming the bad value.
        throw;
      }
    }

    #endregion

    #region Variables

    /// <summary>
    /// One logger per declaring type, resolved once during static initialization.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion
  }
}
