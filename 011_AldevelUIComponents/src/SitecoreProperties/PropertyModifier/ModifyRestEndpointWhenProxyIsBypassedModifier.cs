using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using System;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyModifier
{
  /// <summary>
  /// When the proxy is bypassed, set the rest endpoint to be the endpoint defined in the web.config.
  /// </summary>
  public partial class ModifyRestEndpointWhenProxyIsBypassedModifier : ISitecorePropertyModifier
  {
    private readonly Lazy<RestEndpointConfiguration> m_RestEndpointConfiguration;

    private RestEndpointConfiguration RestEndpointConfiguration
    {
      get { return m_RestEndpointConfiguration.Value; }
    }

    public ModifyRestEndpointWhenProxyIsBypassedModifier() : this(new RestEndpointConfigurationFactory())
    {
    }

    public ModifyRestEndpointWhenProxyIsBypassedModifier(IRestEndpointConfigurationFactory p_RestEndpointConfigurationFactory)
    {
      Precondition.NotNull(p_RestEndpointConfigurationFactory, () => p_RestEndpointConfigurationFactory);
      m_RestEndpointConfiguration = new Lazy<RestEndpointConfiguration>(p_RestEndpointConfigurationFactory.GetConfiguration);
    }

    public object Modify(object p_Property)
    {
      bool bypassProxy = RestEndpointConfiguration.BypassAldevelForSitecoreProxy;
      bool searchApiIsDefined = !string.IsNullOrWhiteSpace(RestEndpointConfiguration.SearchApiUri);

      if (!bypassProxy || !searchApiIsDefined)
      {
        return p_Property;
      }

      return RestEndpointConfiguration.SearchApiUri + "/rest"; // A trailing '/rest' is needed since the endpoint stored in web.config doesn't contain it.
    }
  }
}
