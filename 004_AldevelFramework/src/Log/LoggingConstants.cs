namespace Aldevel.Framework.Log
{
  /// <summary>
  /// Property keys under which logging context values are stored; log layouts reading them rely on
  /// these exact strings.
  /// </summary>
  public static class LoggingConstants
  {
    /// <summary>
    /// Key defining the request URI property.
    /// </summary>
    public const string REQUEST_URI_PROPERTY_KEY = "RequestUriPropertyKey";

    /// <summary>
    /// Key defining the Aldevel correlation property.
    /// </summary>
    public const string CORRELATION_PROPERTY_KEY = "AldevelCorrelationPropertyKey";

    /// <summary>
    /// Key defining the scope of a full web request (not including any redirections or rendering a page within the same request)
    /// </summary>
    public const string WEB_REQUEST_SCOPE_KEY = "WebRequestScopeKey";
  }
}
