using System;

namespace Aldevel.Framework.Configuration
{
  /// <summary>
  /// Default configuration values in case of missing/invalid Aldevel.Framework.dll.config file's <c>DefaultRestEndpointConfiguration</c> configuration element.
  /// </summary>
  public static class RestEndpointConfigurationDefaultValues
  {
    /// <summary>
    /// The maximum amount of time a remote query is allowed to be blocked due to the rate limit.
    /// </summary>
    public static TimeSpan MaximumQueryRateLimitLatency { get; private set; }

    /// <summary>
    /// Initializes the <see cref="RestEndpointConfigurationDefaultValues"/> object.
    /// </summary>
    static RestEndpointConfigurationDefaultValues()
    {
      // Used when the configured REST endpoint value is missing or invalid; set once when the type
      // is first used.
      MaximumQueryRateLimitLatency = TimeSpan.FromSeconds(5);
    }
  }
}
