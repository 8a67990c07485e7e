using System.Collections.Generic;
using System.Xml;
using Aldevel.Service.Api.IndexServiceBase.Indexes.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Indexes
{
  /// <summary>
  /// Reads and writes crawler and strategy definitions in the index config.xml.
  /// </summary>
  internal interface IConfigXmlHandler
  {
    /// <summary>
    /// Retrieves the config.xml of all Aldevel indexes in an IDictionary with the key being the instance name e.g. aldevel_web_index
    /// </summary>
    IDictionary<string, XmlNode> GetAldevelIndexesDictionaryByName();

    /// <summary>
    /// Gets an enumeration CrawlerBaseModel from a local config.xml configIndex node 
    /// </summary>
    List<CrawlerBaseModel> ExtractCrawlersFromConfigIndex(XmlNode p_ConfigIndex);

    /// <summary>
    /// Gets an enumeration StrategyBaseModel from a local config.xml configIndex node 
    /// </summary>
    List<StrategyBaseModel> ExtractStrategiesFromConfigIndex(XmlNode p_ConfigIndex);

    /// <summary>
    /// Writes xml given a json from a parameterized crawler
    /// </summary>
    void WriteCrawlerXmlFromLocationsNode(XmlDocument p_Document, XmlNode p_LocationsNode, CrawlerBaseModel p_ParameterModel);
  }
}
