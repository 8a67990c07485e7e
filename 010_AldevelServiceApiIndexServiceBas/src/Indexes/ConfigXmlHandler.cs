using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.IndexServiceBase.Indexes.Models;
using Aldevel.Framework.Databases;
using Aldevel.SearchProvider.Utils;
using Aldevel.SearchProvider;

namespace Aldevel.Service.Api.IndexServiceBase.Indexes
{
  /// <summary>
  /// Config XML handler
  /// </summary>
  /// <seealso cref="IConfigXmlHandler" />
  internal class ConfigXmlHandler : IConfigXmlHandler
  {
    #region Constants
    /// <summary>
    /// The fragment is wrapped in one root because LoadXml needs a single root element when the
    /// list has several siblings.
    /// </summary>
    private const string TEMP_ROOT_START = "<TempRoot>";
    private const string TEMP_ROOT_END = "</TempRoot>";

    /// <summary>
    /// A child carrying hint="list" has its first-level elements read as a value list; the match is
    /// exact and case-sensitive.
    /// </summary>
    private const string CRAWLER_ATTRIBUTE_KEY_HINT = "hint";
    private const string CRAWLER_ATTRIBUTE_VALUE_HINT = "list";
    #endregion

    #region Instance readonly members
    /// <summary>Sitecore factory service handler.</summary>
    private readonly ISitecoreFactory m_SitecoreFactory;

    #endregion

    #region Constructors
    /// <summary>
    /// Instantiates a new <see cref="ConfigXmlHandler" /> class.
    /// </summary>
    /// <param name="p_SitecoreFactory">The sitecore factory.</param>
    internal ConfigXmlHandler(ISitecoreFactory p_SitecoreFactory)
    {
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);

      m_SitecoreFactory = p_SitecoreFactory;
    }
    #endregion

    /// <summary>
    /// Gets the index name.
    /// </summary>
    /// <param name="p_IndexNode">The index node.</param>
    /// <returns>The index name</returns>
    private string GetIndexName(XmlNode p_IndexNode)
    {
      // The id attribute is the default. A p_Name param overrides it unless its text is the
      // "$(id)" placeholder, compared ignoring case. Example: id "a" with param "b" gives "b", but
      // param "$(id)" gives "a".
      var name = XmlUtilities.GetXmlAttribute("id", p_IndexNode);

      var configParameter = p_IndexNode.SelectSingleNode("param[@desc=\"p_Name\"]");

      if (configParameter != null && !configParameter.InnerText.EqualsIgnoreCase(string.Format("$({0})", "id")))
      {
        name = configParameter.InnerText;
      }

      return name;
    }

    #region Models

    #region Strategies
    /// <summary>
    /// Converts to a strategy model.
    /// </summary>
    /// <param name="p_Node">The strategy node.</param>
    /// <returns>The strategy model</returns>
    private StrategyBaseModel ConvertToStrategy(XmlNode p_Node)
    {
      return new StrategyBaseModel
      {
        Type = XmlUtilities.GetXmlAttribute("ref", p_Node)
      };
    }
    #endregion

    #region Crawlers
    /// <summary>
    /// Convert from XML node.
    /// </summary>
    /// <param name="p_CrawlerNode">The crawler node.</param>
    /// <returns>The crawler model</returns>
    private CrawlerBaseModel ConvertFromXmlNode(XmlNode p_CrawlerNode)
    {

      var readOnly = false;
      // With no patch:source the crawler stays editable. Only crawlers patched in from
      // Aldevel.SearchProvider.Custom.config stay editable, and any other source, compared
      // exactly, makes them read-only.
      var nodePatchSource = XmlUtilities.GetXmlAttribute("patch:source", p_CrawlerNode);
      if (nodePatchSource != null)
      {
        readOnly = nodePatchSource != "Aldevel.SearchProvider.Custom.config";
      }

      var location = new CrawlerBaseModel
      {
        Name = XmlUtilities.GetXmlAttribute("name", p_CrawlerNode),
        Type = XmlUtilities.GetXmlAttribute("type", p_CrawlerNode),

        ReadOnly = readOnly,

        Properties = new Dictionary<string, CrawlerPropertiesBaseModel>(),
      };
      var databaseNameNode = XmlUtilities.GetChildNode("database", p_CrawlerNode);
      if (databaseNameNode != null)
      {
        location.Database = databaseNameNode.InnerText;
      }
      var rootNode = XmlUtilities.GetChildNode("root", p_CrawlerNode);
      if (rootNode != null)
      {
        location.Root = rootNode.InnerText;
      }
      var stopOnErrorNode = XmlUtilities.GetChildNode("stopOnError", p_CrawlerNode);
      if (stopOnErrorNode != null)
      {
        // Only text equal to "True", ignoring case, gives true, so "1" or "yes" read as false. If
        // the node is absent, the model default is kept.
        location.StopOnError = stopOnErrorNode.InnerText.EqualsIgnoreCase(bool.TrueString);
      }

      foreach (XmlNode childNode in p_CrawlerNode.ChildNodes)
      {
        if (!childNode.NodeType.HasFlag(XmlNodeType.Comment))
        {
          // Children are keyed by element name, so Add throws ArgumentException if two children
          // share a name. database, root and stopOnError are also kept here as raw properties.
          location.Properties.Add(childNode.Name, new CrawlerPropertiesBaseModel
          {
            InnerText = childNode.InnerText,
            InnerXml = childNode.InnerXml,
            Attributes = XmlAttributeCollectionToDictionary(childNode.Attributes),

            Values = IsAttributesListContainsAHintList(childNode.Attributes)
                        ? GetFirstLevelListFromProperty(childNode.InnerXml).ToList()
                        : null
          });
        }
      }

      return location;
    }

    /// <summary>
    /// Determines whether attributes list contains a hint list.
    /// </summary>
    /// <param name="p_Attributes">The attributes.</param>
    /// <returns>Whether attributes list contains a hint list</returns>
    private bool IsAttributesListContainsAHintList(XmlAttributeCollection p_Attributes)
    {
      // A missing hint attribute yields null, which compares as false.
      return p_Attributes[CRAWLER_ATTRIBUTE_KEY_HINT]?.Value == CRAWLER_ATTRIBUTE_VALUE_HINT;
    }

    /// <summary>
    /// Gets the first level list from property.
    /// </summary>
    /// <param name="p_InnerXml">The inner XML.</param>
    /// <returns>The first level list</returns>
    private IEnumerable<string> GetFirstLevelListFromProperty(string p_InnerXml)
    {
      var doc = new XmlDocument();
      // With no resolver, external DTDs and entities are not fetched while parsing the fragment.
      doc.XmlResolver = null;
      doc.LoadXml(TEMP_ROOT_START + p_InnerXml + TEMP_ROOT_END);
      // Element children are expected at the first level; each yields its trimmed inner XML.
      // Example: "<a> x </a><b>y</b>" gives "x" and "y".
      foreach (XmlElement node in doc.ChildNodes[0].OfType<XmlElement>())
      {
        yield return node.InnerXml.Trim();
      }
    }

    /// <summary>
    /// XmlAttributeCollection to dictionary.
    /// </summary>
    /// <param name="p_Attributes">The attributes.</param>
    /// <returns></returns>
    private Dictionary<string, object> XmlAttributeCollectionToDictionary(XmlAttributeCollection p_Attributes)
    {
      var dictionary = new Dictionary<string, object>();
      // Nodes without attributes yield an empty dictionary rather than null.
      if (p_Attributes != null)
      {
        foreach (XmlAttribute attribute in p_Attributes)
        {
          dictionary.Add(attribute.Name, attribute.Value);
        }
      }

      return dictionary;
    }
    #endregion

    #endregion

    /// <summary>
    /// Gets the Aldevel indexes dictionary by name.
    /// </summary>
    /// <returns>A dictionary containing index name as key and index node as value</returns>
    public IDictionary<string, XmlNode> GetAldevelIndexesDictionaryByName()
    {
      // ToDictionary throws if two index nodes resolve to the same name; keys are compared
      // case-sensitively.
      return m_SitecoreFactory.GetConfigNodes("contentSearch/configuration/indexes/index")
                              .Cast<XmlNode>()
                              .ToDictionary(GetIndexName);
    }
    #region Strategies

    /// <summary>
    /// Extract strategies from config index.
    /// </summary>
    /// <param name="p_ConfigIndex">The config index.</param>
    /// <returns></returns>
    public List<StrategyBaseModel> ExtractStrategiesFromConfigIndex(XmlNode p_ConfigIndex)
    {
      return p_ConfigIndex.SelectNodes("strategies/strategy")
                         .Cast<XmlNode>()
                         .Select(ConvertToStrategy)
                         .ToList();
    }
    #endregion

    #region Crawlers
    /// <summary>
    /// Extracts Crawlers from the config index.
    /// </summary>
    /// <param name="p_ConfigIndex">The config index.</param>
    /// <returns>The list of crawlers associated with the config index</returns>
    public List<CrawlerBaseModel> ExtractCrawlersFromConfigIndex(XmlNode p_ConfigIndex)
    {
      return p_ConfigIndex.SelectNodes("locations/crawler")
                          .Cast<XmlNode>()
                          .Select(ConvertFromXmlNode)
                          .ToList();
    }

    /// <summary>
    /// Writes crawler xml from locations node to populate a new one to the document.
    /// From the patch file Aldevel.SearchProvider.Custom.config.
    /// </summary>
    /// <param name="p_Document">The document.</param>
    /// <param name="p_LocationsNode">The location node representing the parent of the crawlers.</param>
    /// <param name="p_ParameterModel">The node representing the future crawler to add to the document.</param>
    public void WriteCrawlerXmlFromLocationsNode(XmlDocument p_Document, XmlNode p_LocationsNode, CrawlerBaseModel p_ParameterModel)
    {
      // The descendant axis matches crawler elements at any depth below the locations node.
      var xPathExpression = "descendant::crawler";

      var newCrawlerElement = p_Document.CreateNode(XmlNodeType.Element, "crawler", "");

      // If Properties is null, the crawler is written with only its name and optional type
      // attributes.
      if (p_ParameterModel.Properties != null)
      {
        foreach (var property in p_ParameterModel.Properties)
        {
          var propertyElt = p_Document.CreateNode(XmlNodeType.Element, property.Key, "");
          propertyElt.InnerText = property.Value.InnerText;

          if (property.Value.Attributes != null)
          {
            foreach (var propertyAttribute in property.Value.Attributes)
            {
              ((XmlElement)propertyElt).SetAttribute(propertyAttribute.Key, propertyAttribute.Value.ToString());
            }
          }

          newCrawlerElement.AppendChild(propertyElt);
        }
      }

      ((XmlElement)newCrawlerElement).SetAttribute("name", p_ParameterModel.NewName ?? p_ParameterModel.Name);

      if (p_ParameterModel.Type != null)
      {
        ((XmlElement)newCrawlerElement).SetAttribute("type", p_ParameterModel.Type);
      }

      //We add the crawler to the group of crawlers in the document node
      var crawler = p_LocationsNode.SelectNodes(xPathExpression)
                                   .Cast<XmlNode>()
                                   .FirstOrDefault(node => node.Attributes?["name"]?.Value == (p_ParameterModel.Name ?? string.Empty));
      if (crawler != null)
      {
        // Replacement keeps the old crawler's position. The new element is built entirely from the
        // model, so the old element's other attributes are not carried over.
        p_LocationsNode.ReplaceChild(newCrawlerElement, crawler);
      }
      else
      {
        // A crawler with no match is inserted as the first child of the locations node.
        p_LocationsNode.PrependChild(newCrawlerElement);
      }
    }
    #endregion
  }
}
