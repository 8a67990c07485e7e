using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.Search.Api.Proxy
{
  /// <summary>
  /// Retrieves the proxy configuration from the Sitecore settings. 
  /// </summary>
  internal class ProxyAppSitecoreSettings : IProxyAppSettings
  {
    // The name of the setting for the search api uri in the web.config <appSettings>
    internal const string SEARCH_API_URI_SETTING_NAME = "Aldevel.Proxy.SearchApiUri";

    // The name of the setting for the analytics uri in the web.config <appSettings>
    internal const string ANALYTICS_URI_SETTING_NAME = "Aldevel.Proxy.AnalyticsUri";

    // The name of the setting for the request timeout in the web.config <appSettings>
    internal const string REQUEST_TIMEOUT_SETTING_NAME = "Aldevel.Proxy.RequestTimeout";


    // The name of the setting for whether to use site auth in the web.config <appSettings>
    internal const string USE_SITE_AUTHENTICATION_SETTING_NAME = "Aldevel.Proxy.UseSiteAuthentication";

    // The name of the setting to copy cookies to outgoing request 
    internal const string COPY_COOKIES_FOR_OUTGOING_REQUESTS = "Aldevel.Proxy.CopyCookiesForOutgoingRequests";

    // The name of the setting for the application secret in the application configuration
    internal const string APPLICATION_SECRET_SETTING_NAME = "Aldevel.Proxy.ApplicationSecret";

    // The name of the setting for the api key in the application configuration
    internal const string API_KEY_SETTING_NAME = "Aldevel.Proxy.ApiKey";

    // The name of the setting for the search token expiration in the application configuration
    internal const string SEARCH_TOKEN_EXPIRATION_SETTING_NAME = "Aldevel.Proxy.SearchTokenExpiration";

    // The name of the setting for the security provider in the application configuration
    internal const string SECURITY_PROVIDER_SETTING_NAME = "Aldevel.Proxy.SecurityProvider";

    // The name of the setting for the guest user in the application configuration
    internal const string GUEST_USER_SETTING_NAME = "Aldevel.Proxy.GuestUser";

    // The name of the setting for the guest user type in the application configuration
    internal const string GUEST_USER_TYPE_SETTING_NAME = "AldevelProxy.GuestUserType";

    // The name of the setting for the guest security provider in the application configuration
    internal const string GUEST_SECURITY_PROVIDER_SETTING_NAME = "Aldevel.Proxy.GuestSecurityProvider";

    // The default search api uri host
    internal const string DEFAULT_SEARCH_API_URI = "http://localhost:8080";

    // The default cloud search api uri host
    internal const string DEFAULT_CLOUD_SEARCH_API_URI = "https://platform.service.example";

    // The default analytics uri host
    internal const string DEFAULT_ANALYTICS_URI = "https://analytics.service.example";

    // The default request timeout in seconds
    internal const int DEFAULT_REQUEST_TIMEOUT = 30;

    // The default use site authentication parameter
    internal const bool DEFAULT_USE_SITE_AUTHENTICATION = false;

    // The default copy cookies for outgoing request parameter
    internal const bool DEFAULT_COPY_COOKIES_FOR_OUTGOING_REQUEST = true;

    // The default search token expiration in seconds
    internal const int DEFAULT_SEARCH_TOKEN_EXPIRATION = 1800;

    // The default security provider
    internal const string DEFAULT_SECURITY_PROVIDER = "Active Directory";

    // The default user type
    internal const string DEFAULT_USER_TYPE = "User";

    // Settings interface for getting the settings.
    private readonly ISettings m_Settings;

    /// <summary>
    /// Each access builds a new Uri, so a value that is not an absolute uri throws a
    /// UriFormatException here on every read and not at construction.
    /// </summary>
    public Uri SearchApiUri { get { return new Uri(m_Settings.GetSetting(SEARCH_API_URI_SETTING_NAME, DEFAULT_SEARCH_API_URI)); } }

    public Uri AnalyticsUri { get { return new Uri(m_Settings.GetSetting(ANALYTICS_URI_SETTING_NAME, DEFAULT_ANALYTICS_URI)); } }

    /// <summary>
    /// Gets the uri of the Cloud Search API service.
    /// </summary>
    public Uri DefaultCloudSearchApiUri { get { return new Uri(DEFAULT_CLOUD_SEARCH_API_URI); } }

    /// <summary>
    /// The value is read in seconds, so the default of 30 gives a timeout of 00:00:30 and a setting
    /// of 90 gives 00:01:30.
    /// </summary>
    public TimeSpan RequestTimeout { get { return TimeSpan.FromSeconds(m_Settings.GetIntSetting(REQUEST_TIMEOUT_SETTING_NAME, DEFAULT_REQUEST_TIMEOUT)); } }

    public bool UseSiteAuthentication { get { return m_Settings.GetBoolSetting(USE_SITE_AUTHENTICATION_SETTING_NAME, DEFAULT_USE_SITE_AUTHENTICATION); } }

    public bool CopyCookiesForOutgoingRequests { get { return m_Settings.GetBoolSetting(COPY_COOKIES_FOR_OUTGOING_REQUESTS, DEFAULT_COPY_COOKIES_FOR_OUTGOING_REQUEST); } }

    public string ApplicationSecret { get { return m_Settings.GetSetting(APPLICATION_SECRET_SETTING_NAME, ""); } }

    public string ApiKey { get { return m_Settings.GetSetting(API_KEY_SETTING_NAME, ""); } }

    /// <summary>
    /// The value is in seconds: the default of 1800 gives a token lifetime of 30 minutes.
    /// </summary>
    public TimeSpan SearchTokenExpiration { get { return TimeSpan.FromSeconds(m_Settings.GetIntSetting(SEARCH_TOKEN_EXPIRATION_SETTING_NAME, DEFAULT_SEARCH_TOKEN_EXPIRATION)); } }

    public string SecurityProvider { get { return m_Settings.GetSetting(SECURITY_PROVIDER_SETTING_NAME, DEFAULT_SECURITY_PROVIDER); } }

    /// <summary>
    /// The guest user has no default, so null is returned when the setting is absent; the cast
    /// picks the string overload of GetSetting.
    /// </summary>
    public string GuestUser { get { return m_Settings.GetSetting(GUEST_USER_SETTING_NAME, (string)null); } }

    /// <summary>
    /// This key is written "AldevelProxy.GuestUserType" and not with the "Aldevel.Proxy." prefix
    /// that the other keys use, so the setting has to be stored under exactly that name.
    /// </summary>
    public string GuestUserType { get { return m_Settings.GetSetting(GUEST_USER_TYPE_SETTING_NAME, DEFAULT_USER_TYPE); } }

    /// <summary>
    /// With no guest provider set, the guest falls back to the configured SecurityProvider, and
    /// from there to "Active Directory", so changing that one setting also moves the guest unless
    /// it is set apart.
    /// </summary>
    public string GuestSecurityProvider { get { return m_Settings.GetSetting(GUEST_SECURITY_PROVIDER_SETTING_NAME, SecurityProvider); } }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProxyAppSitecoreSettings" /> class.
    /// </summary>
    public ProxyAppSitecoreSettings() : this(new SettingsWrapper()) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProxyAppSitecoreSettings" /> class.
    /// </summary>
    /// <param name="p_Settings">
    /// Interface over sitecore settings.
    /// </param>
    public ProxyAppSitecoreSettings(ISettings p_Settings)
    {
      // The settings wrapper is required; every property reads through it on each access, and
      // nothing is cached.
      Precondition.NotNull(p_Settings, () => () => p_Settings);
      m_Settings = p_Settings;
    }
  }
}
