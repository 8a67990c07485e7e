using System;
using System.Collections.Specialized;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;

namespace Aldevel.Search.Api.Proxy
{
  /// <summary>
  /// Retrieves the proxy configuration from the AppSettings configuration section. 
  /// </summary>
  internal class ProxyAppSettings : IProxyAppSettings
  {
    // The name of the setting for the search api uri in the web.config <appSettings>
    internal const string SEARCH_API_URI_SETTING_NAME = "AldevelSearchApiUri";

    // The name of the setting for the analytics uri in the web.config <appSettings>
    internal const string ANALYTICS_URI_SETTING_NAME = "AldevelAnalyticsUri";

    // The name of the setting for the request timeout in the web.config <appSettings>
    internal const string REQUEST_TIMEOUT_SETTING_NAME = "AldevelRequestTimeout";

    // The name of the setting for whether to use site auth in the web.config <appSettings>
    internal const string USE_SITE_AUTHENTICATION_SETTING_NAME = "AldevelUseSiteAuthentication";

    // The name of the setting to copy cookies to outgoing requests
    internal const string COPY_COOKIES_FOR_OUTGOING_REQUESTS = "AldevelCopyCookiesForOutgoingRequests";

    // The name of the setting for the application secret in the application configuration
    internal const string APPLICATION_SECRET_SETTING_NAME = "AldevelApplicationSecret";

    // The name of the setting for the api key in the application configuration
    internal const string API_KEY_SETTING_NAME = "AldevelApiKey";

    // The name of the setting for the search token expiration in the web.config <appSettings>
    internal const string SEARCH_TOKEN_EXPIRATION_SETTING_NAME = "AldevelSearchTokenExpiration";

    // The name of the setting for the security provider in the application configuration
    internal const string SECURITY_PROVIDER_SETTING_NAME = "AldevelSecurityProvider";

    // The name of the setting for the guest user in the application configuration
    internal const string GUEST_USER_SETTING_NAME = "AldevelGuestUser";

    // The name of the setting for the guest user type in the application configuration
    internal const string GUEST_USER_TYPE_SETTING_NAME = "AldevelGuestUserType";

    // The name of the setting for the guest security provider in the application configuration
    internal const string GUEST_SECURITY_PROVIDER_SETTING_NAME = "AldevelGuestSecurityProvider";

    // The default search api uri host
    internal const string DEFAULT_SEARCH_API_URI = "http://localhost:8080";

    // The default request timeout in seconds
    internal const int DEFAULT_REQUEST_TIMEOUT = 30;

    // The default use site authentication parameter
    internal const string DEFAULT_USE_SITE_AUTHENTICATION = "false";

    // The default copy cookies for outgoing requests parameter
    internal const string DEFAULT_COPY_COOKIES_FOR_OUTGOING_REQUEST = "true";

    // The default search token expiration in seconds
    internal const int DEFAULT_SEARCH_TOKEN_EXPIRATION = 1800;

    // The default security provider
    internal const string DEFAULT_SECURITY_PROVIDER = "Active Directory";

    // The default user type
    internal const string DEFAULT_USER_TYPE = "User";

    // The reference to the collection of all the parameters in section <appSettings> in
    // web.config
    private readonly NameValueCollection m_Settings;

    /// <summary>
    /// Gets the uri of the Search API service.
    /// </summary>
    public Uri SearchApiUri { get { return new Uri(GetSetting(SEARCH_API_URI_SETTING_NAME, DEFAULT_SEARCH_API_URI)); } }

    /// <summary>
    /// Gets the uri of the Analytics service.
    /// </summary>
    public Uri AnalyticsUri { get { return new Uri(GetSetting(ANALYTICS_URI_SETTING_NAME, "https://analytics.service.example")); } }

    /// <summary>
    /// Gets the uri of the Cloud Search API service.
    /// </summary>
    public Uri DefaultCloudSearchApiUri { get { return new Uri("https://platform.service.example"); } }

    /// <summary>
    /// Gets the request timeout.
    /// </summary>
    public TimeSpan RequestTimeout { get { return TimeSpan.FromSeconds(Int32.Parse(GetSetting(REQUEST_TIMEOUT_SETTING_NAME, DEFAULT_REQUEST_TIMEOUT.ToString()))); } }

    /// <summary>
    /// Gets a value indicating whether to use the current site authentication as the default impersonation method.
    /// </summary>
    public bool UseSiteAuthentication { get { return Boolean.Parse(GetSetting(USE_SITE_AUTHENTICATION_SETTING_NAME, DEFAULT_USE_SITE_AUTHENTICATION)); } }

    /// <summary>
    /// Gets a value indicating whether to use the current cookies for the outgoing search requests.
    /// </summary>
    public bool CopyCookiesForOutgoingRequests { get { return Boolean.Parse(GetSetting(COPY_COOKIES_FOR_OUTGOING_REQUESTS, DEFAULT_COPY_COOKIES_FOR_OUTGOING_REQUEST)); } }

    /// <summary>
    /// Gets the application secret.
    /// </summary>
    public string ApplicationSecret { get { return GetSetting(APPLICATION_SECRET_SETTING_NAME, ""); } }

    /// <summary>
    /// Gets the API Key.
    /// </summary>
    public string ApiKey { get { return GetSetting(API_KEY_SETTING_NAME, ""); } }

    /// <summary>
    /// Gets the search token expiration time.
    /// </summary>
    public TimeSpan SearchTokenExpiration { get { return TimeSpan.FromSeconds(Int32.Parse(GetSetting(SEARCH_TOKEN_EXPIRATION_SETTING_NAME, DEFAULT_SEARCH_TOKEN_EXPIRATION.ToString()))); } }

    /// <summary>
    /// Gets the security provider.
    /// </summary>
    public string SecurityProvider { get { return GetSetting(SECURITY_PROVIDER_SETTING_NAME, DEFAULT_SECURITY_PROVIDER); } }

    /// <summary>
    /// Gets the guest user.
    /// </summary>
    public string GuestUser { get { return GetSetting(GUEST_USER_SETTING_NAME, null); } }

    /// <summary>
    /// Gets the guest user type.
    /// </summary>
    public string GuestUserType { get { return GetSetting(GUEST_USER_TYPE_SETTING_NAME, DEFAULT_USER_TYPE); } }

    /// <summary>
    /// Gets the guest user security provider.
    /// </summary>
    public string GuestSecurityProvider { get { return GetSetting(GUEST_SECURITY_PROVIDER_SETTING_NAME, SecurityProvider); } }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProxyAppSettings" /> class.
    /// </summary>
    public ProxyAppSettings() : this(new AppSettingsFactory().GetSettings())
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProxyAppSettings" /> class.
    /// </summary>
    /// <param name="p_AppSettings">
    /// The Settings associated with this configuration.
    /// </param>
    public ProxyAppSettings(NameValueCollection p_AppSettings)
    {
      // The settings collection is required; every property reads from it, so a null here would
      // only fail later on first access.
      Precondition.NotNull(p_AppSettings, () => () => p_AppSettings);
      m_Settings = p_AppSettings;
    }

    /// <summary>
    /// A key that is absent yields the default, but a key present with an empty value is returned
    /// as the empty string, so parsing callers such as RequestTimeout and UseSiteAuthentication
    /// then throw a FormatException.
    /// </summary>
    private string GetSetting(string p_Key, string p_DefaultValue)
    {
      // Every property reads the collection again on each access, so a change to the collection
      // shows up on the next read and nothing is cached.
      return m_Settings[p_Key] ?? p_DefaultValue;
    }
  }

}
