/*
 * Maps the BypassAldevelForSitecoreProxy flag to the bypassAldevelForSitecoreProxy element under
 * restEndpointConfiguration. Read yields null when the document is null or the trimmed text is not
 * a boolean, for example "yes". Update requires both arguments to be non-null and writes the flag
 * only when it has a value, as "True" or "False".
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;
using System.Xml;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Proxy
{
  internal class ProxyConfigurationValuesBypassProxyXmlHandler : IConfigurationValuesXmlHandler<ProxyConfigurationValues>
  {
    private readonly XmlElementPath m_BypassAldevelForSitecoreProxyPath;

    internal ProxyConfigurationValuesBypassProxyXmlHandler()
    {
      var programNodeElementPath = new XmlElementPath
      {
        "configuration",
        "sitecore",
        "aldevel",
        "restEndpointConfiguration"
      };

      m_BypassAldevelForSitecoreProxyPath = new XmlElementPath(programNodeElementPath) { "bypassAldevelForSitecoreProxy" };
    }

    public ProxyConfigurationValues Read(XmlDocument p_Content)
    {
      var values = new ProxyConfigurationValues();
      bool bypassAldevelForSitecoreProxy;
      if (p_Content != null && bool.TryParse(p_Content.GetNodeInnerText(m_BypassAldevelForSitecoreProxyPath).TrimValue(), out bypassAldevelForSitecoreProxy))
      {
        values.BypassAldevelForSitecoreProxy = bypassAldevelForSitecoreProxy;
      }
      return values;
    }

    public void Update(XmlDocument p_Content, ProxyConfigurationValues p_Values)
    {
      Precondition.NotNull(p_Content, () => p_Content);
      Precondition.NotNull(p_Values, () => p_Values);

      // A null flag leaves any existing element as it is rather than removing it.
      if(p_Values.BypassAldevelForSitecoreProxy != null)
      {
        p_Content.UpdateOrCreateNode(m_BypassAldevelForSitecoreProxyPath, p_Values.BypassAldevelForSitecoreProxy.ToString());
      }
    }
  }
}
