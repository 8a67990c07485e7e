/*
 * Besides read-only properties, declares queries for associated database names, crawlers and
 * statistics, a per-item crawl check, and the actions InitializeCache and
 * SynchronizeIndexConfiguration. IsInitialized is the only state flag it exposes.
 */
using System.Collections.Generic;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.Framework.SearchService;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// The Aldevel index as the other parts see it: its configuration, names, communication and state.
  /// </summary>
  public interface IProviderIndex
  {
    string Name { get; }

    string Database { get; }

    ProviderIndexConfiguration Configuration { get; }

    AbstractFieldNameTranslator FieldNameTranslator { get; }

    IIndexDocumentPropertyMapper<QueryResult> DocumentTypeMapper { get; }

    /// <summary>
    /// ProviderIndexExtensions.WhereIsCloud treats a null communication as not cloud.
    /// </summary>
    IIndexCommunication IndexCommunication { get; }

    /// <summary>
    /// ProviderIndexExtensions.GroupBySecurityProvider keeps one index per security provider name
    /// built by this builder.
    /// </summary>
    IIndexNamesBuilder IndexNamesBuilder { get; }

    IIndexPropertyStore PropertyStore { get; }

    bool IsInitialized { get; }

    IEnumerable<string> GetAssociatedDatabaseNames();

    IEnumerable<IProviderCrawler> GetCrawlers();

    IndexStatistics GetIndexStatistics();

    void InitializeCache();

    void SynchronizeIndexConfiguration();

    bool ShouldCrawlItem(IItem p_Item);
  }
}
