/*
 * Reads and writes only the usage analytics endpoint URL, which is stored as analyticsUri under
 * the restEndpointConfiguration element. Read fills UsageAnalyticsEndpointUrl from the trimmed
 * element text and leaves every other field null. Update requires both arguments to be non-null
 * and writes the URL only when it has visible characters.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;
using System.Xml;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization
{
  internal class OrganizationConfigurationValuesRestXmlHandler : IConfigurationValuesXmlHandler<OrganizationConfigurationValues>
  {
    private readonly XmlElementPath m_RestEndpointConfigurationElementPath;
    private readonly XmlElementPath m_AnalyticsEndpointElementPath;

    public OrganizationConfigurationValuesRestXmlHandler()
    {
      m_RestEndpointConfigurationElementPath = new XmlElementPath()
      {
        "configuration",
        "sitecore",
        "aldevel",
        "restEndpointConfiguration"
      };

      // Builds the full path configuration/sitecore/aldevel/restEndpointConfiguration/analyticsUri
      // from the parent path.
      m_AnalyticsEndpointElementPath = new XmlElementPath(m_RestEndpointConfigurationElementPath) { "analyticsUri" };
    }

    public OrganizationConfigurationValues Read(XmlDocument p_Content)
    {
      var organizationConfigurationValues = new OrganizationConfigurationValues();

      if (p_Content != null)
      {
        organizationConfigurationValues.UsageAnalyticsEndpointUrl = p_Content.GetNodeInnerText(m_AnalyticsEndpointElementPath).TrimValue();
      }

      return organizationConfigurationValues;
    }

    public void Update(XmlDocument p_Content, OrganizationConfigurationValues p_Values)
    {
      Precondition.NotNull(p_Content, () => p_Content);
      Precondition.NotNull(p_Values, () => p_Values);

      // An empty or whitespace-only URL is skipped rather than written, so an existing
      // analyticsUri value is never cleared through this handler.
      if(!string.IsNullOrWhiteSpace(p_Values.UsageAnalyticsEndpointUrl))
      {
        p_Content.UpdateOrCreateNode(m_AnalyticsEndpointElementPath, p_Values.UsageAnalyticsEndpointUrl);
      }
    }
  }
}
