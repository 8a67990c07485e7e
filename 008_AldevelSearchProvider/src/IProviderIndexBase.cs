/*
 * Declares the contract of a provider index. It extends the host's IProviderIndex and IDisposable,
 * re-declares several inherited members with provider-specific types, and exposes the
 * collaborators an implementation works with as settable properties, such as the license manager,
 * crawlers, field name translator, property store and helper factory. Indexing goes through
 * Rebuild, Refresh, Delete and the Update overloads, each given an update context. Most of them
 * also take a delegate that is run against crawlers, and the Get...Delegate methods build such
 * delegates for one indexable id or info.
 */
using System;
using System.Collections.Generic;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Events;
using Aldevel.Framework.Items;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Licensing.Logging;
using Sitecore.Configuration;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Maintenance;
using Sitecore.ContentSearch.Maintenance.Strategies;
using Sitecore.ContentSearch.Security;
using ISettings = Aldevel.Framework.Utils.ISettings;

namespace Aldevel.SearchProvider
{
  public interface IProviderIndexBase : IProviderIndex, IDisposable
  {
    ILicenseManager LicenseManager { get; set; }
    /// <summary>
    /// The new members hide the inherited ones of the same name with narrower types; code that
    /// holds the index as IProviderIndex still reaches the inherited members.
    /// </summary>
    new IIndexDocumentPropertyMapper<QueryResult> DocumentTypeMapper { get; set; }
    IPingHomeManagerFactory PingHomeManagerFactory { get; set; }
    IBinaryDataPropertiesWriter BinaryDataPropertiesWriter { get; set; }
    new Sitecore.ContentSearch.ProviderIndexConfiguration Configuration { get; set; }
    IAldevelSettings AldevelSettings { get; }
    IList<IProviderCrawler> Crawlers { get; set; }
    IEventManager EventManager { get; set; }
    IFieldFetcherFactory FieldFetcherFactory { get; set; }
    new AbstractFieldNameTranslator FieldNameTranslator { get; set; }
    AldevelIndexConfiguration IndexConfiguration { get; }
    IIndexCustodian IndexCustodian { get; set; }
    IIndexDatabasePropertiesFactory IndexDatabasePropertiesFactory { get; set; }
    IProviderIndexHelperFactory IndexHelperFactory { get; set; }
    IJobUtilities JobUtilities { get; set; }
    IIndexOperations Operations { get; }
    new IIndexPropertyStore PropertyStore { get; set; }
    ISearchIndexSchema Schema { get; }
    ISettings Settings { get; set; }
    ISitecoreContext SitecoreContext { get; set; }
    ISitecoreFactory SitecoreFactory { get; set; }
    string SourceName { get; set; }
    IEnumerable<IIndexUpdateStrategy> Strategies { get; }
    void AddStrategy(IIndexUpdateStrategy p_Strategy);
    void CleanIndex(DateTime p_CleanupDate);
    string GetAssociatedDatabaseName();
    IClientSessionWrapper GetCurrentUserSession(SearchSecurityOptions p_SecurityOptions);
    /// <summary>
    /// Two Delete overloads address the entry differently: this one by indexable id, the next by
    /// unique id, both within the given update context.
    /// </summary>
    void Delete(IIndexableId p_IndexableId, IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context);
    void Delete(IIndexableUniqueId p_IndexableUniqueId, IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context);
    void Initialize();
    void Rebuild(IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context, Action<IProviderCrawler> p_CrawlerAction);
    void Refresh(IIndexable p_IndexableStartingPoint, IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context, Action<IProviderCrawler> p_CrawlerAction);
    void Reset();
    void Update(IProviderUpdateContext p_Context, Action<IProviderCrawler> p_CrawlerUpdateAction);
    /// <summary>
    /// Unlike the overload above, the caller chooses whether the admin module is initialized and
    /// whether indexing events are raised.
    /// </summary>
    void Update(IProviderUpdateContext p_Context, bool p_ShouldInitializeAdminModule, bool p_ShouldRaiseIndexingEvents, Action<IProviderCrawler> p_CrawlerUpdateAction);
    /// <summary>
    /// The batch overloads take a delegate that turns each id or info into the action run on
    /// crawlers, of the kind the Get...Delegate methods below return.
    /// </summary>
    void Update(IEnumerable<IIndexableUniqueId> p_IndexableUniqueIds, IProviderUpdateContext p_Context, Func<IIndexableUniqueId, Action<IProviderCrawler>> p_ComputeUpdateActionDelegate);
    void Update(IEnumerable<IIndexableInfo> p_IndexableInfos, IProviderUpdateContext p_Context, Action<long> p_UpdateLastUpdatedTimestampCallback, Func<IIndexableInfo, Action<IProviderCrawler>> p_ComputeUpdateActionDelegate);
    Func<IIndexableUniqueId, Action<IProviderCrawler>> GetBuildCrawlerActionOnUniqueIdDelegate(IProviderUpdateContext p_Context, IndexingOptions p_IndexingOptions);
    /// <summary>
    /// The parameter order differs from the factory above: this one takes the options before the
    /// context, the one above takes the context first.
    /// </summary>
    Func<IIndexableInfo, Action<IProviderCrawler>> GetBuildCrawlerActionOnIndexableInfoDelegate( IndexingOptions p_IndexingOptions, IProviderUpdateContext p_Context);
    Action<IProviderCrawler> GetBaseCrawlerUpdateDelegate(IProviderUpdateContext p_Context, IIndexableUniqueId p_Id, IndexingOptions p_IndexingOptions);
    IClientSessionWrapper GetSearchSession(string p_Username);
  }
}
