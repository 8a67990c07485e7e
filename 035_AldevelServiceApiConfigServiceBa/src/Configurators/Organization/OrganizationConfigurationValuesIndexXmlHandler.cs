/*
 * Maps the DisableSourceCreation flag to and from the disableSourceCreation element under
 * configuration/sitecore/aldevel/defaultIndexConfiguration. Read returns a values object whose
 * other fields stay null. The flag is set only when the document is non-null and the trimmed
 * element text parses as a boolean; text such as "yes" leaves it null. Update writes the element
 * only when the flag has a value, so a null flag leaves any existing element as it is.
 */
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;
using System.Xml;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization
{
  internal class OrganizationConfigurationValuesIndexXmlHandler : IConfigurationValuesXmlHandler<OrganizationConfigurationValues>
  {
    private readonly XmlElementPath m_DisableSourceCreationElementPath;

    public OrganizationConfigurationValuesIndexXmlHandler()
    {
      var configurationNodeElementPath = new XmlElementPath
      {
        "configuration",
        "sitecore",
        "aldevel",
        "defaultIndexConfiguration"
      };
      m_DisableSourceCreationElementPath = new XmlElementPath(configurationNodeElementPath) { "disableSourceCreation" };
    }

    public OrganizationConfigurationValues Read(XmlDocument p_Content)
    {
      var values = new OrganizationConfigurationValues();

      bool disableSourceCreation;
      if (p_Content != null && bool.TryParse(p_Content.GetNodeInnerText(m_DisableSourceCreationElementPath).TrimValue(), out disableSourceCreation))
      {
        values.DisableSourceCreation = disableSourceCreation;
      }

      return values;
    }

    public void Update(XmlDocument p_Content, OrganizationConfigurationValues p_Values)
    {
      if(p_Values.DisableSourceCreation != null)
      {
        // bool.ToString produces "True" or "False", and bool.TryParse in Read accepts either, so a
        // written value reads back unchanged.
        p_Content.UpdateOrCreateNode(m_DisableSourceCreationElementPath, p_Values.DisableSourceCreation.ToString());
      }
    }
  }
}
