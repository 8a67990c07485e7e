/*
 * Tracks whether restEndpointConfiguration has searchApiUri, apiKey and organizationId child
 * elements, and sets them up as references into cloudPlatformConfiguration. Read marks the values
 * as configured only when all three nodes exist. Update empties the three nodes, creating any that
 * are missing, and then gives each a ref attribute pointing at the matching cloudPlatformUri,
 * searchApiKey or organizationId path, unless a ref is already present. Both methods trace entry
 * and exit through one logger shared by all instances.
 */
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.RestEndpoint
{
  internal class RestEndpointConfigurationValuesXmlHandler : IConfigurationValuesXmlHandler<RestEndpointConfigurationValues>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly XmlElementPath m_RestEndpointConfigurationElementPath;
    private readonly XmlElementPath m_RestSearchApiUriElementPath;
    private readonly XmlElementPath m_RestApiKeyElementPath;
    private readonly XmlElementPath m_RestOrganizationIdElementPath;

    public RestEndpointConfigurationValuesXmlHandler()
    {
      m_RestEndpointConfigurationElementPath = new XmlElementPath()
      {
        "configuration",
        "sitecore",
        "aldevel",
        "restEndpointConfiguration"
      };
      m_RestSearchApiUriElementPath = new XmlElementPath(m_RestEndpointConfigurationElementPath)
      {
        "searchApiUri"
      };
      m_RestApiKeyElementPath = new XmlElementPath(m_RestEndpointConfigurationElementPath)
      {
        "apiKey"
      };
      m_RestOrganizationIdElementPath = new XmlElementPath(m_RestEndpointConfigurationElementPath)
      {
        "organizationId"
      };
    }

    public RestEndpointConfigurationValues Read(XmlDocument p_Content)
    {
      s_Logger.TraceEntering("Read");

      var restEndpointConfigurationValues = new RestEndpointConfigurationValues();
      // Only the presence of each node counts, not its content. An element with empty text still
      // makes this true, which is exactly the state Update leaves behind.
      restEndpointConfigurationValues.IsConfigured = p_Content.FindNode(m_RestSearchApiUriElementPath) != null &&
                                                      p_Content.FindNode(m_RestApiKeyElementPath) != null &&
                                                      p_Content.FindNode(m_RestOrganizationIdElementPath) != null;

      s_Logger.TraceExiting("Read");
      return restEndpointConfigurationValues;
    }
    public void Update(XmlDocument p_Content, RestEndpointConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("Update");

      Precondition.NotNull(p_Content, () => p_Content);
      Precondition.NotNull(p_Values, () => p_Values);

      // Each node is emptied and created if missing before it is looked up. The FindNode calls
      // below must return a node, because SetNodeReferenceAttribute reads attributes from it
      // directly.
      p_Content.UpdateOrCreateNode(m_RestSearchApiUriElementPath, "");
      p_Content.UpdateOrCreateNode(m_RestApiKeyElementPath, "");
      p_Content.UpdateOrCreateNode(m_RestOrganizationIdElementPath, "");

      SetNodeReferenceAttribute(p_Content.FindNode(m_RestSearchApiUriElementPath), "aldevel/cloudPlatformConfiguration/cloudPlatformUri");
      SetNodeReferenceAttribute(p_Content.FindNode(m_RestApiKeyElementPath), "aldevel/cloudPlatformConfiguration/searchApiKey");
      SetNodeReferenceAttribute(p_Content.FindNode(m_RestOrganizationIdElementPath), "aldevel/cloudPlatformConfiguration/organizationId");

      s_Logger.TraceExiting("Update");
    }

    private void SetNodeReferenceAttribute(XmlNode p_XmlNode, string p_Value)
    {
      // A non-empty ref is kept, so repeated Update calls or a different existing reference are
      // not overwritten. An empty ref value counts as absent and is replaced.
      if(string.IsNullOrEmpty(p_XmlNode.GetAttributeValue("ref")))
      {
        p_XmlNode.PatchAttribute("ref", p_Value);
      }
    }
  }
}
