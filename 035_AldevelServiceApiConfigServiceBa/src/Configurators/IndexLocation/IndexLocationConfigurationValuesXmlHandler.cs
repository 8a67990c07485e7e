/*
 * Reads and writes whether the default index configuration contains an index communication factory
 * element. The element path is built once in the constructor and shared by both methods. Read
 * looks only at whether the element exists and ignores its attributes. Update ignores
 * IsConfigured: for any non-null model it finds or creates the element and points its ref
 * attribute at the cloud factory path, so even a model with IsConfigured false adds the element.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;
using System.Xml;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.IndexLocation
{
  /// <summary>
  /// Maps IsConfigured to whether the indexCommunicationFactory element exists under
  /// configuration/sitecore/aldevel/defaultIndexConfiguration.
  /// </summary>
  internal class IndexLocationConfigurationValuesXmlHandler : IConfigurationValuesXmlHandler<IndexLocationConfigurationValues>
  {
    /// <summary>
    /// This is the value written into the ref attribute of the factory element.
    /// </summary>
    private const string CLOUD_INDEX_COMMUNICATION_FACTORY_NODE_PATH = "aldevel/cloudPlatformCommunicationFactory";

    private readonly XmlElementPath m_IndexCommunicationFactoryElementPath;

    public IndexLocationConfigurationValuesXmlHandler()
    {
      var defaultIndexConfigurationPath = new XmlElementPath();
      defaultIndexConfigurationPath.Add("configuration");
      defaultIndexConfigurationPath.Add("sitecore");
      defaultIndexConfigurationPath.Add("aldevel");
      defaultIndexConfigurationPath.Add("defaultIndexConfiguration");

      var defaultIndexConfigurationPathWithIndexCommunicationFactory = new XmlElementPath(defaultIndexConfigurationPath);
      defaultIndexConfigurationPathWithIndexCommunicationFactory.Add("indexCommunicationFactory");

      m_IndexCommunicationFactoryElementPath = defaultIndexConfigurationPathWithIndexCommunicationFactory;
    }

    public IndexLocationConfigurationValues Read(XmlDocument p_Content)
    {
      return new IndexLocationConfigurationValues
      {
        IsConfigured = p_Content.FindNode(m_IndexCommunicationFactoryElementPath) != null
      };
    }

    /// <summary>
    /// Update the index configuration.
    /// </summary>
    public void Update(XmlDocument p_Content, IndexLocationConfigurationValues p_Values)
    {
      Precondition.NotNull(p_Content, () => () => p_Content);
      Precondition.NotNull(p_Values, () => () => p_Values);

      if (p_Values != null)
      {
        // The cast assumes the found or created node is an element.
        var indexCommunicationFactoryElement = (XmlElement)p_Content.FindOrCreateNode(m_IndexCommunicationFactoryElementPath);
        indexCommunicationFactoryElement.PatchAttribute("ref", CLOUD_INDEX_COMMUNICATION_FACTORY_NODE_PATH);
      }
    }
  }
}
