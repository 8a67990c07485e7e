using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.Indexing;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Utils;
using Sitecore.ContentSearch;
using Sitecore.Diagnostics;

namespace Aldevel.UI.Helpers
{
  /// <summary>
  /// Resolves Aldevel search indexes, field maps, translators and page renderings from the current
  /// Sitecore context.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SitecoreHelper : ISitecoreHelper
  {
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    /// <summary>
    /// Logger for this class.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Initializes a new instance of the <see cref="SitecoreHelper" /> class. Creates a new instance using the default
    /// implementation of all dependencies.
    /// </summary>
    public SitecoreHelper() : this(new SitecoreContextWrapper(), new AldevelIndexFetcher(new ContentSearchManagerWrapper(), new PipelineRunnerHandler(new PipelineRunner()), new FetchAldevelIndexUtilities()))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SitecoreHelper" /> class.
    /// </summary>
    /// <param name="p_SitecoreContext">The Sitecore context.</param>
    /// <param name="p_AldevelIndexFetcher">The aldevel index fetcher.</param>
    /// <exception cref="ArgumentNullException">If <paramref name="p_SitecoreContext" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If <paramref name="p_AldevelIndexFetcher" /> is null.</exception>
    public SitecoreHelper(ISitecoreContext p_SitecoreContext, IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

      m_SitecoreContext = p_SitecoreContext;
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
    }

    /// <summary>
    /// Gets the aldevel field map.
    /// </summary>
    /// <param name="p_Index">The index.</param>
    /// <returns>
    /// The aldevel field map.
    /// </returns>
    /// <exception cref="ArgumentNullException">If <paramref name="p_Index" /> is null.</exception>
    /// <exception cref="ArgumentNullException">If the index doesn't use a <see cref="AldevelFieldNameTranslator" />.</exception>
    public IAldevelFieldMap GetAldevelFieldMap(ISearchIndex p_Index)
    {
      Precondition.NotNull(p_Index, () => p_Index);

      // Only the Aldevel translator carries a field map, so a translator of any other type, or
      // none, is reported as a null argument.
      var aldevelFieldNameTranslator = p_Index.FieldNameTranslator as AldevelFieldNameTranslator;

      Precondition.NotNull(aldevelFieldNameTranslator, () => aldevelFieldNameTranslator);

      return aldevelFieldNameTranslator.FieldMap;
    }

    /// <summary>
    /// Gets the database in the context.
    /// </summary>
    /// <returns>
    /// The database.
    /// </returns>
    public IDatabaseWrapper GetDatabase()
    {
      return m_SitecoreContext.GetCurrentDatabase();
    }

    /// <summary>
    /// Gets the search index corresponding to the database if any.
    /// </summary>
    /// <returns>
    /// The Aldevel index corresponding to the database in the context; null if none found.
    /// </returns>
    public ISearchIndex GetSearchIndex()
    {
      // Resolution order: first the index for the context item, then the first index whose
      // crawlers cover the context database. It returns null if neither finds one.
      s_Logger.TraceEntering("GetSearchIndex");

      var database = m_SitecoreContext.GetCurrentDatabaseName();

      var item = m_SitecoreContext.GetItem();

      if (s_Logger.IsDebugEnabled)
      {
        s_Logger.Debug("Context database is: {0}", database);

        var currentItemInformation = item == null ? "Null" : string.Format("ID: {0}, Database: {1}", item.ID, item.DatabaseName);
        s_Logger.Debug("Context item is: {0}", currentItemInformation);
      }

      ISearchIndex aldevelIndexFromContext = null;

      // The item is used only when it belongs to the context database, compared ignoring case. An
      // item from another database could otherwise lead to an index for the wrong database.
      if (item != null && item.DatabaseName.EqualsIgnoreCase(m_SitecoreContext.GetCurrentDatabaseName()))
      {
        s_Logger.Debug("The current item belongs to the current database. Attempting to resolve index based on the current item.");
        aldevelIndexFromContext = m_AldevelIndexFetcher.GetAldevelSearchIndex(item.ToIndexable());
      }

      // This fallback also runs when the item matched but the fetcher found no index for it.
      if (aldevelIndexFromContext == null)
      {
        s_Logger.Debug("The current item is not set or does not belong to the database {0}. Attempting to resolve index based on crawler's configuration.", database);
        foreach (var searchIndex in m_AldevelIndexFetcher.GetAldevelSearchIndexes())
        {
          // Indexes that are not provider indexes are skipped, because only those are cast to
          // IIndexCrawling to list their databases.
          var supportedAldevelIndex = searchIndex as IProviderIndex;

          if (supportedAldevelIndex == null)
          {
            s_Logger.Debug(string.Format("Index {0} does not implement \"{1}\".", searchIndex.Name, typeof(IProviderIndex).ToString()));
            continue;
          }

          // The first index in fetcher order with any crawler database matching wins, so with
          // several matching indexes the order decides the result.
          if (((IIndexCrawling)supportedAldevelIndex).GetAssociatedDatabaseNames().Any(databaseName => databaseName.EqualsIgnoreCase(database)))
          {
            s_Logger.Debug(string.Format("Found matching index: {0} for database {1}.", searchIndex.Name, database));
            aldevelIndexFromContext = searchIndex;
            break;
          }
        }
      }

      if (aldevelIndexFromContext == null)
      {
        s_Logger.Debug("No Aldevel index found for database {0}.", database);
      }

      s_Logger.TraceExiting("GetSearchIndex");
      return aldevelIndexFromContext;
    }

    /// <summary>
    /// Gets the search index corresponding to the indexable if any.
    /// </summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <returns>
    /// The Aldevel index corresponding to the indexable; null if none found.
    /// </returns>
    /// <exception cref="ArgumentNullException">If <paramref name="p_Indexable" /> is null.</exception>
    public ISearchIndex GetSearchIndex(IIndexable p_Indexable)
    {
      s_Logger.TraceEntering("GetSearchIndex");

      Precondition.NotNull(p_Indexable, () => p_Indexable);

      var aldevelIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_Indexable);

      s_Logger.TraceExiting("GetSearchIndex");
      return aldevelIndex;
    }

    /// <summary>
    /// Gets the first search index that contains the database in the argument.
    /// This may return a non-ideal index. For example, if the current item belongs to a database that has multiple indexes associated,
    /// using GetFirstIndexForDatabase(item.Database) to resolve the correct index to query may return the wrong Aldevel index.
    /// This may be ok for some scenarios, such as getting a valid Field Name Translator. If used in scenarios where the Index is important,
    /// use the GetSearchIndex(IIndexable) method instead.
    /// </summary>
    /// <param name="p_DatabaseName">Name of the database.</param>
    /// <returns>
    /// The Aldevel index corresponding to the database passed as argument. The index need not be enabled.
    /// </returns>
    public ISearchIndex GetFirstIndexForDatabase(string p_DatabaseName)
    {
      s_Logger.TraceEntering("GetFirstIndexForDatabase");

      Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

      // This matches the index's own Database property, not the crawler databases. An index that
      // is not an IProviderIndex throws InvalidCastException here instead of being skipped. It
      // returns null when nothing matches.
      var index = m_AldevelIndexFetcher.GetAldevelSearchIndexes().FirstOrDefault(searchIndex => ((IProviderIndex)searchIndex).Database.EqualsIgnoreCase(p_DatabaseName));

      s_Logger.TraceExiting("GetFirstIndexForDatabase");
      return index;
    }

    /// <summary>
    /// Gets the Aldevel search index by its name.
    /// </summary>
    /// <param name="p_IndexName">Name of the Aldevel index.</param>
    /// <returns>
    /// The Aldevel index corresponding to the index name passed as argument. The index need not be enabled.
    /// </returns>
    public ISearchIndex GetSearchIndex(string p_IndexName)
    {
      s_Logger.TraceEntering("GetSearchIndex");
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      var aldevelIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName);

      s_Logger.TraceExiting("GetSearchIndex");
      return aldevelIndex;
    }

    /// <summary>
    /// Gets the Aldevel index field name translator from the passed <see cref="ISearchIndex" />.
    /// </summary>
    /// <param name="p_Index">The Aldevel index.</param>
    /// <returns>
    /// The field name translator.
    /// </returns>
    public IFieldNameTranslator GetFieldNameTranslator(ISearchIndex p_Index)
    {
      Precondition.NotNull(p_Index, () => p_Index);

      var fieldNameTranslator = p_Index.FieldNameTranslator as IFieldNameTranslator;

      // The cast is from the index's translator property. A translator of another type throws here
      // instead of returning null.
      Assert.IsNotNull(fieldNameTranslator, "The field name translator must implement the interface \"{0}\".", new object[] { typeof(IFieldNameTranslator).FullName });

      return fieldNameTranslator;
    }

    /// <summary>
    /// Gets the index names builder.
    /// </summary>
    /// <param name="p_Index">The index.</param>
    /// <returns>
    /// The index names builder.
    /// </returns>
    /// <exception cref="ArgumentNullException">If <paramref name="p_Index" /> is null.</exception>
    /// <exception cref="Exception">If <paramref name="p_Index" /> does not implement <see cref="IProviderIndex" />.</exception>
    /// <exception cref="Exception">If the index names builder is not set.</exception>
    public IIndexNamesBuilder GetIndexNamesBuilder(ISearchIndex p_Index)
    {
      Precondition.NotNull(p_Index, () => p_Index);

      var providerIndex = p_Index as IProviderIndex;

      // The names builder is reachable only through IProviderIndex, so both the cast and the
      // builder must be present.
      Assert.IsNotNull(providerIndex, "The index must implement the interface \"{0}\".", new object[] { typeof(IProviderIndex).FullName });
      Assert.IsNotNull(providerIndex.IndexNamesBuilder, "The index names builder should be initialized.");

      return providerIndex.IndexNamesBuilder;
    }

    /// <summary>
    /// Gets the renderings of the page.
    /// </summary>
    /// <returns>
    /// The renderings; empty enumerable if no context item.
    /// </returns>
    public IEnumerable<IRenderingReference> GetPageRenderings()
    {
      IItem item = m_SitecoreContext.GetItem();
      // Pages requested with no context item, such as some service requests, get an empty list
      // instead of an exception.
      if (item == null)
      {
        return Enumerable.Empty<IRenderingReference>();
      }

      return item.Visualization.GetRenderings();
    }
  }
}
