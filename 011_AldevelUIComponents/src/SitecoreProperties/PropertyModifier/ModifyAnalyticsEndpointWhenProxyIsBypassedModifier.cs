/*
 * Swaps the analytics endpoint property for the configured analytics URI when the configuration
 * says to bypass the proxy. The configuration is fetched from the factory once, on first use.
 * Modify appends "/rest/ua" to the URI if it is missing, and returns the original property unless
 * bypass is on and a URI is set.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using System;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyModifier
{
  /// <summary>
  /// When the proxy is bypassed, set the analytics endpoint to be the analytics endpoint defined in the web.config.
  /// </summary>
  public partial class ModifyAnalyticsEndpointWhenProxyIsBypassedModifier : ISitecorePropertyModifier
  {
    private readonly Lazy<RestEndpointConfiguration> m_RestEndpointConfiguration;

    private RestEndpointConfiguration RestEndpointConfiguration
    {
      get { return m_RestEndpointConfiguration.Value; }
    }

    public ModifyAnalyticsEndpointWhenProxyIsBypassedModifier() : this(new RestEndpointConfigurationFactory())
    {
    }

    public ModifyAnalyticsEndpointWhenProxyIsBypassedModifier(IRestEndpointConfigurationFactory p_RestEndpointConfigurationFactory)
    {
      Precondition.NotNull(p_RestEndpointConfigurationFactory, () => p_RestEndpointConfigurationFactory);
      m_RestEndpointConfiguration = new Lazy<RestEndpointConfiguration>(p_RestEndpointConfigurationFactory.GetConfiguration);
    }

    public object Modify(object p_Property)
    {
      bool bypassProxy = RestEndpointConfiguration.BypassAldevelForSitecoreProxy;
      bool analyticsUriIsDefined = !string.IsNullOrWhiteSpace(RestEndpointConfiguration.AnalyticsUri);
      string restEndpoint = RestEndpointConfiguration.AnalyticsUri;

      // A URI of "x" becomes "x/rest/ua", while one already ending in "/rest/ua" is left alone, so
      // the suffix is never doubled.
      if (analyticsUriIsDefined && !restEndpoint.EndsWith("/rest/ua"))
      {
        restEndpoint = RestEndpointConfiguration.AnalyticsUri + "/rest/ua";
      }

      // Both conditions are needed: without bypass, or with a blank URI, the incoming property is
      // returned.
      if (!bypassProxy || !analyticsUriIsDefined)
      {
        return p_Property;
      }

      return restEndpoint;
    }
  }
}
