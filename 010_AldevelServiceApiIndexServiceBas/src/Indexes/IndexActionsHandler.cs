/*
 * Exposes index operations for an API layer: starting rebuild and refresh jobs for a named index,
 * re-synchronizing every index's configuration, and editing a crawler definition in the search
 * provider configuration file. Index lookups go through the index fetcher, and jobs are started
 * through the index custodian, whose job status state is returned to the caller. Crawler edits are
 * validated first, then compared with the current crawler, and only written to the XML file when
 * something changed. Request problems surface as AldevelApiException with HTTP 400, and
 * synchronization failures as HTTP 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.Configuration;
using Aldevel.SearchProvider.Configuration.PathBuilders;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Processors.Indexing.Templates;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.IndexServiceBase.Indexes.Models;
using Sitecore.ContentSearch;
using Aldevel.Framework.Utils;

namespace Aldevel.Service.Api.IndexServiceBase.Indexes
{
  using Aldevel.Framework.Collections;
  /// <summary>
  /// Handle the various actions pertaining to indexes.
  /// </summary>
  internal class IndexActionsHandler : IIndexActionsHandler
  {
    /// <summary>
    /// The logger.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>The aldevel index fetcher.</summary>
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    /// <summary>The template cache.</summary>
    private readonly ITemplateCache m_TemplateCache;

    /// <summary>
    /// The sitecore factory.
    /// </summary>
    private readonly ISitecoreFactory m_SitecoreFactory;

    /// <summary>
    /// The index custodian.
    /// </summary>
    private readonly IIndexCustodian m_IndexCustodian;
    /// <summary>
    /// Property keys that crawler validation recognizes; any SitecoreItemCrawler may carry all
    /// three, while the two default crawlers may only keep stopOnError and root.
    /// </summary>
    private const string STOP_ON_ERROR = "stopOnError";
    private const string DATABASE = "database";
    private const string ROOT = "root";
    /// <summary>
    /// Crawler names treated as default Sitecore crawlers, whose name and type cannot be changed by
    /// an edit.
    /// </summary>
    private const string CONTENT_CRAWLER = "ContentCrawler";
    private const string MEDIA_LIBRARY_CRAWLER = "MediaLibraryCrawler";


    /// <summary>
    /// Config XML Persistence Helper
    /// </summary>
    private readonly IConfigXmlHandler m_ConfigXmlHandler;

    /// <summary>
    /// Supplies the path of the search provider configuration file that EditCrawler loads, edits
    /// and saves back to.
    /// </summary>
    private readonly IConfigurationFilePathBuilder m_ConfigurationFilePathBuilder;

    /// <summary>
    /// Loads that configuration file into the XML document whose index nodes EditCrawler searches.
    /// </summary>
    private readonly IConfigurationLoader m_ConfigurationLoader;

    /// <summary>
    /// Default constructor.
    /// </summary>
    internal IndexActionsHandler()
      : this(new AldevelIndexFetcher(), IndexCustodianProvider.GetInstance(), new TemplateCache(), new SitecoreFactoryWrapper(), new ConfigXmlHandler(new SitecoreFactoryWrapper()), new ConfigurationFilePathBuilder(), new ConfigurationLoader())
    {
    }

    /// <summary>
    /// Internal constructor for unit testing.
    /// </summary>
    /// <param name="p_AldevelIndexFetcher">Aldevel index fetcher.</param>
    /// <param name="p_IndexCustodian">The index syncer.</param>
    /// <param name="p_TemplateCache">The template cache.</param>
    /// <param name="p_SitecoreFactory">The sitecore factory.</param>
    /// <param name="p_ConfigXmlHandler">The config xml persistence helper.</param>
    /// <param name="p_ConfigurationFilePathBuilder">The ConfigurationFilePathBuilder.</param>
    /// <param name="p_ConfigurationLoader">The ConfigurationLoader.</param>
    /// <exception cref="ArgumentNullException"><paramref name="p_AldevelIndexFetcher"/>, <paramref name="p_IndexCustodian"/>
    /// or <paramref name="p_TemplateCache"/> is null.</exception>
    internal IndexActionsHandler(IAldevelIndexFetcher p_AldevelIndexFetcher,
      IIndexCustodian p_IndexCustodian,
      ITemplateCache p_TemplateCache,
      ISitecoreFactory p_SitecoreFactory,
      IConfigXmlHandler p_ConfigXmlHandler,
      IConfigurationFilePathBuilder p_ConfigurationFilePathBuilder,
      IConfigurationLoader p_ConfigurationLoader)
    {
      // Every dependency is checked before any field is assigned, so the handler is only built
      // once all seven are present.
      Precondition.NotNull(p_AldevelIndexFetcher, () => () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_IndexCustodian, () => () => p_IndexCustodian);
      Precondition.NotNull(p_TemplateCache, () => () => p_TemplateCache);
      Precondition.NotNull(p_SitecoreFactory, () => () => p_SitecoreFactory);
      Precondition.NotNull(p_ConfigXmlHandler, () => () => p_ConfigXmlHandler);
      Precondition.NotNull(p_ConfigurationFilePathBuilder, () => () => p_ConfigurationFilePathBuilder);
      Precondition.NotNull(p_ConfigurationLoader, () => () => p_ConfigurationLoader);
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_IndexCustodian = p_IndexCustodian;
      m_TemplateCache = p_TemplateCache;
      m_SitecoreFactory = p_SitecoreFactory;
      m_ConfigXmlHandler = p_ConfigXmlHandler;
      m_ConfigurationFilePathBuilder = p_ConfigurationFilePathBuilder;
      m_ConfigurationLoader = p_ConfigurationLoader;
    }

    /// <summary>
    /// Start rebuilding the index.
    /// </summary>
    /// <param name="p_IndexName">The index to rebuild.</param>
    /// <returns>The status of the job.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="p_IndexName"/> is null.</exception>
    /// <exception cref="ArgumentException"> invalid <paramref name="p_IndexName"/>.</exception>
    public JobState StartRebuild(string p_IndexName)
    {
      // An empty name is rejected here, before any index lookup is made.
      Precondition.NotEmpty(p_IndexName, () => () => p_IndexName);

      // The first index whose name matches with string.Equals is used, so "MyIndex" does not match
      // "myindex".
      var searchIndex = m_AldevelIndexFetcher.GetAldevelSearchIndexes()
        .FirstOrDefault(
          index => index.Name.Equals(p_IndexName)
        );

      if (searchIndex == null)
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_INDEX_NAME",
          "The provided index name '" + p_IndexName + "' does not correspond to any existing index. Index name is case sensitive.");
      }
      try
      {
        // The rebuild is requested by the matched index's own name rather than the raw input.
        var rebuildJob = m_IndexCustodian.RebuildIndex(searchIndex.Name);
        s_Logger.Debug("New Rebuild job started, current state is '{0}'", rebuildJob.Status.State);

        return rebuildJob.Status.State;
      }
      catch (Exception ex)
      {
        // Failures from the custodian are logged with the index name and rethrown unchanged, not
        // wrapped in an API error.
        s_Logger.Error("An error has occurred while starting a rebuild for the index '" + p_IndexName + "'.", ex);
        throw;
      }
    }

    /// <summary>
    /// Start refreshing the index.
    /// </summary>
    /// <param name="p_IndexName">The index name.</param>
    /// <param name="p_Path">The path to the refresh root.</param>
    /// <returns>The status of the job.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="p_IndexName"/> or <paramref name="p_Path"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="p_IndexName"/> and/or <paramref name="p_Path"/> is invalid.</exception>
    public JobState StartRefresh(string p_IndexName, string p_Path)
    {
      Precondition.NotEmpty(p_IndexName, () => () => p_IndexName);
      Precondition.NotEmpty(p_Path, () => () => p_Path);

      // The same case-sensitive name lookup as StartRebuild; the result is also cast to
      // IProviderIndex because only that view exposes the database name used below.
      var searchIndex = m_AldevelIndexFetcher.GetAldevelSearchIndexes().FirstOrDefault(index => index.Name.Equals(p_IndexName));
      var providerIndex = searchIndex as IProviderIndex;
      if (searchIndex == null)
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_INDEX_NAME",
          "The provided index name '" + p_IndexName + "' does not correspond to any existing index. Index name is case sensitive.");
      }
      try
      {
        // The database is resolved from the index's configured database name, so the path is
        // looked up in that database only.
        var database = m_SitecoreFactory.GetDatabase(providerIndex.Database);
        // p_Path is passed as given to GetItem, which resolves it to an item in that database or
        // yields null.
        var item = database.GetItem(p_Path);

        if (item != null)
        {
          // The refresh is rooted at the found item, wrapped as an indexable, and the state of the
          // started job is returned.
          return m_IndexCustodian.Refresh(searchIndex, item.ToIndexable()).Status.State;
        }

        // A missing item is reported as a bad payload rather than a server error.
        s_Logger.Error("The provided root path '{0}' does not correspond to any existing Sitecore item path.", p_Path);
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_PAYLOAD",
          "The provided root path '" + p_Path + "' does not correspond to any existing sitecore item.");
      }
      catch (Exception ex)
      {
        // The AldevelApiException thrown just above is caught here as well, so a missing path is
        // logged a second time before the same exception is rethrown.
        s_Logger.Error("An error has occurred while starting a refresh for the index '{0}' at the given root '{1}'", p_IndexName, p_Path, ex);
        throw;
      }
    }

    /// <summary>
    /// Launch the synchronization of Aldevel indexes with Sitecore.
    /// </summary>
    public void SynchronizeIndexes()
    {
      // Both lists are fetched outside the try block, so a failure while fetching them propagates
      // as is, without the 500 wrapping or the finally cleanup.
      var aldevelIndexes = m_AldevelIndexFetcher.GetAldevelSearchIndexes();
      var indexedCommunications = m_AldevelIndexFetcher.GetDistinctIndexByCommunication().Select(index => index.IndexCommunication).ToList();
      try
      {
        // Each distinct communication clears its cached periods and opens a new cached-resources
        // period before any index is synchronized, so the synchronization runs inside that period.
        indexedCommunications.ForEach(communication => {
            communication.ClearCachedPeriods();
            communication.BeginCachedResourcesPeriod();
        });
        foreach (var index in aldevelIndexes)
        {
          // Template cache entries are cleared for every index, including those that are not
          // provider indexes.
          m_TemplateCache.ClearTemplates(index.Name);
          var providerIndex = index as IProviderIndex;
          if (providerIndex != null)
          {
            // Setup requirements are invalidated before the configuration is synchronized, so the
            // synchronization does not reuse stale requirements.
            providerIndex.IndexCommunication.InvalidateSetupRequirements();
            providerIndex.SynchronizeIndexConfiguration();
          }
        }
      }
      catch (Exception ex)
      {
        s_Logger.Error("An error has occurred while synchronizing the indexes.", ex);
        // Any failure is logged and converted into an HTTP 500 API error that carries the original
        // message.
        throw new AldevelApiException(HttpStatusCode.InternalServerError,
          "SERVER_ERROR",
          ex.Message);
      }
      finally
      {
        // The cached-resources period is closed on every communication whether synchronization
        // succeeded or failed.
        indexedCommunications.ForEach(communication => communication.EndCachedResourcesPeriod());
      }
    }

    /// <summary>
    /// Validates the requested crawler, skips saving when neither the name nor the properties
    /// differ from p_BaseModel, and otherwise writes the crawler under the matching index in the
    /// configuration file; the returned model is p_ParameterModel itself.
    /// </summary>
    public CrawlerBaseModel EditCrawler(CrawlerBaseModel p_ParameterModel, CrawlerBaseModel p_BaseModel, string p_IndexName)
    {
      // Filled by ValidateCrawler when a default crawler carries a database property; that
      // property is removed from the model before comparison and saving.
      var poppedDefaultProperty = new KeyValuePair<string, CrawlerPropertiesBaseModel>();
      ValidateCrawler(p_ParameterModel, ref poppedDefaultProperty);

      //if crawler same then no need to save
      if ((p_ParameterModel.NewName == p_BaseModel.Name || p_ParameterModel.NewName == null) && HasSameProperties(p_ParameterModel.Properties, p_BaseModel.Properties))
      {
        // Nothing changed: the name stayed the same (or no new name was sent) and every property
        // serializes identically, so the file is not touched.
        return p_ParameterModel;
      }
      var path = m_ConfigurationFilePathBuilder.BuildSearchProviderPath();
      var doc = m_ConfigurationLoader.Load(path);
      // Every index element at any depth is considered, and the one whose id attribute matches
      // p_IndexName, ignoring case, receives the crawler.
      var indexNodes = doc.DocumentElement.SelectNodes("descendant::index");
      foreach (XmlNode index in indexNodes)
      {
        if (!p_IndexName.EqualsIgnoreCase(index.GetAttributeValue("id")))
          continue;
        var locationsNode = index.SelectSingleNode("descendant::locations");
        m_ConfigXmlHandler.WriteCrawlerXmlFromLocationsNode(doc, locationsNode, p_ParameterModel);
        // The whole document is saved back to the path it came from, and the loop stops after the
        // first matching index; when no index matches, the file is left as it was and the model is
        // still returned.
        doc.Save(path);
        break;
      }

      //returning the popped default crawler removed for return model as crawler is saved
      if (poppedDefaultProperty.Value != null && poppedDefaultProperty.Key != null)
      {
        // The popped property was removed from this dictionary during validation, so adding it
        // back puts the model's keys back as they were sent, although the saved file does not hold
        // that property.
        p_ParameterModel.Properties.Add(poppedDefaultProperty.Key, poppedDefaultProperty.Value);
      }
      return p_ParameterModel;

    }

    /// <summary>
    /// check all properties are same, if yes no need to save the configs
    /// </summary>
    /// <param name="p_DictA">Dictionary A</param>
    /// <param name="p_DictB">Dictionary B</param>
    /// <returns>True if both dictionaries hold the same properties</returns>
    private bool HasSameProperties(Dictionary<string, CrawlerPropertiesBaseModel> p_DictA, Dictionary<string, CrawlerPropertiesBaseModel> p_DictB)
    {
      // Equal counts plus every key of p_DictA being found in p_DictB means both hold the same key
      // set; for example {root, stopOnError} against {root, database} fails on the missing
      // stopOnError key.
      if (p_DictA.Count != p_DictB.Count)
      {
        return false;
      }
      foreach (KeyValuePair<string, CrawlerPropertiesBaseModel> pair in p_DictA)
      {
        CrawlerPropertiesBaseModel value;
        if (!p_DictB.TryGetValue(pair.Key, out value))
        {
          return false;
        }
        // Values are compared by their serialized text, so two separate instances holding the same
        // data count as equal.
        if (value.Serialize() != pair.Value.Serialize())
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Validate the parameters sent(crawler)
    /// </summary>
    /// <param name="p_ParameterModel">Crawler model from the body</param>
    /// <param name="p_PoppedDefaultProperty">the popped default property</param>
    private void ValidateCrawler(CrawlerBaseModel p_ParameterModel, ref KeyValuePair<string, CrawlerPropertiesBaseModel> p_PoppedDefaultProperty)
    {
      var forAll = new List<string>
      {
        STOP_ON_ERROR,
        DATABASE,
        ROOT
      };

      var forDefault = new List<string>
      {
        STOP_ON_ERROR,
        ROOT
      };

      // Default status is decided by the current Name, not NewName.
      var defaultCrawler = new List<string>
      {
        CONTENT_CRAWLER,
        MEDIA_LIBRARY_CRAWLER
      }.Contains(p_ParameterModel.Name);

      // Only the last key that is not allowed on a default crawler is kept; because default
      // crawlers must use SitecoreItemCrawler, whose keys are limited to forAll, that key can only
      // be database.
      var popped = string.Empty;

      //validate basic crawler info
      BasicCrawlerValidation(defaultCrawler, p_ParameterModel);

      //validate crawler property
      foreach (string key in p_ParameterModel.Properties.Keys)
      {
        // A SitecoreItemCrawler may only carry stopOnError, database and root; for example a
        // "priority" key is rejected with a 400.
        if (p_ParameterModel.Type == "Sitecore.ContentSearch.SitecoreItemCrawler, Sitecore.ContentSearch" && !forAll.Contains(key))
        {
          throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_PAYLOAD", "Unsupported property " + key + " for default type Sitecore.ContentSearch.SitecoreItemCrawler, Sitecore.ContentSearch in crawler " + p_ParameterModel.Name);
        }
        CrawlerPropertiesValidation(p_ParameterModel, key);
        if (defaultCrawler && !forDefault.Contains(key))
        {
          // The warning is logged for every such key, while the removal itself happens after the
          // loop.
          s_Logger.Warn("Database attribute will not be modified for default sitecore crawler " + p_ParameterModel.Name);
          popped = key;
        }
      }
      if (string.IsNullOrEmpty(popped))
      {
        return;
      }
      //popping the default sitecore crawler properties as that is fixed
      p_PoppedDefaultProperty = new KeyValuePair<string, CrawlerPropertiesBaseModel>(popped, p_ParameterModel.Properties[popped]);
      // The removal runs after the foreach so the dictionary is not changed while its keys are
      // being enumerated.
      p_ParameterModel.Properties.Remove(popped);
    }

    /// <summary>
    /// Validate crawler properties
    /// </summary>
    /// <param name="p_ParameterModel">The paramter crawler</param>
    /// <param name="p_Key">current key being validated</param>
    private void CrawlerPropertiesValidation(CrawlerBaseModel p_ParameterModel, string p_Key)
    {
      // Each property must have non-empty InnerXml and InnerText; the next check then requires the
      // two to be identical.
      if (string.IsNullOrEmpty(p_ParameterModel.Properties[p_Key].InnerXml) || string.IsNullOrEmpty(p_ParameterModel.Properties[p_Key].InnerText))
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_PAYLOAD", "InnerText and InnerXml cannot be null");
      }
      if (p_ParameterModel.Properties[p_Key].InnerXml != p_ParameterModel.Properties[p_Key].InnerText)
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_PAYLOAD", "InnerText and InnerXml for property " + p_Key + " must be equal");
      }
      // IsValidStopOnError returns true when the value is not a boolean, and that case is the one
      // rejected.
      if (IsValidStopOnError(p_ParameterModel, p_Key))
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_PAYLOAD", "Only string true and false supported for stopOnError parameter");
      }
    }

    /// <summary>
    /// validate basic crawler configurations
    /// </summary>
    /// <param name="p_IsDefaultCrawler">If the crawler is from the list of default crawler</param>
    /// <param name="p_ParameterModel">the parameter crawler</param>
    private void BasicCrawlerValidation(bool p_IsDefaultCrawler, CrawlerBaseModel p_ParameterModel)
    {
      // For ContentCrawler or MediaLibraryCrawler, NewName must equal Name, so a null NewName is
      // also rejected here.
      if (p_IsDefaultCrawler && p_ParameterModel.NewName != p_ParameterModel.Name)
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_PAYLOAD", "Cannot change crawler name for default sitecore crawler " + p_ParameterModel.Name);
      }
      if (p_IsDefaultCrawler && p_ParameterModel.Type != "Sitecore.ContentSearch.SitecoreItemCrawler, Sitecore.ContentSearch")
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_PAYLOAD", "Cannot change type for default sitecore crawler " + p_ParameterModel.Name);
      }
      // Non-default crawlers must name their database explicitly, because there is no fixed
      // database to fall back on.
      if (!p_IsDefaultCrawler && !p_ParameterModel.Properties.Keys.Contains(DATABASE))
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_PAYLOAD", "Database attribute is required in properties for non default sitecore crawler " + p_ParameterModel.Name);
      }
    }

    /// <summary>
    /// Property validation
    /// </summary>
    /// <param name="p_ParameterModel">parameter crawler</param>
    /// <param name="p_Key">Current key being validated as xs:boolean/string "true" or "false"</param>
    private bool IsValidStopOnError(CrawlerBaseModel p_ParameterModel, string p_Key)
    {
      bool parsedInnerText;
      bool parsedInnerXml;
      // True only for the stopOnError key when either InnerText or InnerXml fails bool.TryParse;
      // for example "true" and "False" both parse, while "yes" makes this return true.
      return p_Key == STOP_ON_ERROR && (!bool.TryParse(p_ParameterModel.Properties[p_Key].InnerText, out parsedInnerText) || !bool.TryParse(p_ParameterModel.Properties[p_Key].InnerXml, out parsedInnerXml));
    }
  }
}
