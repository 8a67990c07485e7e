using System;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore;
using Sitecore.ContentSearch;
using Sitecore.Diagnostics;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Utils;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Defines functions specific to Sitecore.
    /// </summary>
    public class SitecoreHelper : ISitecoreHelper
    {
        /// <summary>
        /// Every method here returns null when no matching index is found, except where an assert
        /// or precondition throws first.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
        private readonly ISitecoreContext m_SitecoreContext;

        /// <summary>
        /// Default wiring for callers that cannot inject dependencies; the other constructor is the
        /// one to use in tests.
        /// </summary>
        public SitecoreHelper()
            : this(new SitecoreContextWrapper(), new AldevelIndexFetcher(new ContentSearchManagerWrapper(), new PipelineRunnerHandler(new PipelineRunner()), new FetchAldevelIndexUtilities()))
        {
        }

        public SitecoreHelper(ISitecoreContext p_SitecoreContext, IAldevelIndexFetcher p_AldevelIndexFetcher)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

            m_SitecoreContext = p_SitecoreContext;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
        }

        /// <summary>
        /// Gets the Aldevel field map.
        /// </summary>
        /// <param name="p_Index">The search index.</param>
        /// <returns>The Aldevel field map.</returns>
        public IAldevelFieldMap GetAldevelFieldMap(ISearchIndex p_Index)
        {
            Precondition.NotNull(p_Index, () => p_Index);

            var fieldNameTranslator = p_Index.FieldNameTranslator as AldevelFieldNameTranslator;

            // An index whose translator is not a AldevelFieldNameTranslator fails this
            // precondition instead of returning null.
            Precondition.NotNull(fieldNameTranslator, () => fieldNameTranslator);

            return fieldNameTranslator.FieldMap;
        }

        /// <summary>
        /// Gets the first search index for the database.
        /// </summary>
        /// <param name="p_DatabaseName">The name of the database.</param>
        /// <returns>The first search index for the database.</returns>
        public ISearchIndex GetFirstIndexForDatabase(string p_DatabaseName)
        {
            s_Logger.TraceEntering(MethodInfo.GetCurrentMethod().Name);

            Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

            // The cast throws an InvalidCastException if a fetched index does not implement
            // IProviderIndex. Only the index's primary Database is compared, without case, and the
            // first match wins.
            var searchIndex = m_AldevelIndexFetcher.GetAldevelSearchIndexes().FirstOrDefault(index => ((IProviderIndex) index).Database.EqualsIgnoreCase(p_DatabaseName));

            s_Logger.TraceExiting(MethodInfo.GetCurrentMethod().Name);

            return searchIndex;
        }

        /// <summary>
        /// Gets the search index names builder ready for building index names.
        /// </summary>
        /// <param name="p_Index">The search index.</param>
        /// <returns>The search index names builder.</returns>
        public IIndexNamesBuilder GetIndexNamesBuilder(ISearchIndex p_Index)
        {
            Precondition.NotNull(p_Index, () => p_Index);

            var aldevelSearchIndex = p_Index as IProviderIndex;

            // The format argument fills the placeholder, so the message names the required
            // interface in full.
            Assert.IsNotNull(aldevelSearchIndex, "The index must implement the interface \"{0}\".", typeof(IProviderIndex).FullName);
            Assert.IsNotNull(aldevelSearchIndex.IndexNamesBuilder, "The index names builder should be initialized.");

            return aldevelSearchIndex.IndexNamesBuilder;
        }

        /// <summary>
        /// Gets the Aldevel search index for the current database, defaulting to the first index to match a database if the contextual item is not set.
        /// </summary>
        /// <returns>The Aldevel search index. Can be null if no Aldevel index is found.</returns>
        public ISearchIndex GetSearchIndex()
        {
            s_Logger.TraceEntering(MethodInfo.GetCurrentMethod().Name);

            var contextDatabaseName = m_SitecoreContext.GetCurrentDatabaseName();
            var contextItem = m_SitecoreContext.GetItem();

            if (s_Logger.IsDebugEnabled)
            {
                s_Logger.Debug("Context database is: {0}", contextDatabaseName);

                string contextItemString = (contextItem != null) ? string.Format("ID: {0}, Database: {1}", contextItem.ID, contextItem.DatabaseName) : "Null";

                s_Logger.Debug("Context item is: {0}", contextItemString);
            }

            ISearchIndex searchIndex = null;
            // The item route is tried only when the context item lives in the current database;
            // otherwise resolving from it could return an index for another database.
            if (contextItem != null && contextItem.DatabaseName.EqualsIgnoreCase(m_SitecoreContext.GetCurrentDatabaseName()))
            {
                s_Logger.Debug("The current item belongs to the current database. Attempting to resolve index based on the current item.");

                searchIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(contextItem.ToIndexable());
            }

            // Also reached when the item route ran but found no index.
            if (searchIndex == null)
            {
                s_Logger.Debug("The current item is not set or does not belong to the database {0}. Attempting to resolve index based on crawler's configuration.", contextDatabaseName);

                var indexes = m_AldevelIndexFetcher.GetAldevelSearchIndexes();

                foreach (ISearchIndex index in indexes)
                {
                    var aldevelSearchIndex = index as IProviderIndex;

                    if (aldevelSearchIndex != null)
                    {
                        // Unlike GetFirstIndexForDatabase, this matches any associated database
                        // name, not just the primary one. The first matching index in fetch order
                        // wins.
                        if (aldevelSearchIndex.GetAssociatedDatabaseNames().Any(databaseName => databaseName.EqualsIgnoreCase(contextDatabaseName)))
                        {
                            s_Logger.Debug(string.Format("Found matching index: {0} for database {1}.", index.Name, contextDatabaseName));

                            searchIndex = index;
                            break;
                        }
                    }
                    else
                    {
                        // Indexes without IProviderIndex are skipped rather than failing the
                        // lookup.
                        s_Logger.Debug(string.Format("Index {0} does not implement \"{1}\".", index.Name, typeof(IProviderIndex)));
                    }
                }
            }

            if (searchIndex == null)
            {
                s_Logger.Debug("No Aldevel index found for database {0}.", contextDatabaseName);
            }

            s_Logger.TraceExiting(MethodInfo.GetCurrentMethod().Name);

            return searchIndex;
        }

        /// <summary>
        /// Gets the Aldevel search index for the specified indexable item.
        /// </summary>
        /// <param name="p_Indexable">The indexable object.</param>
        /// <returns>The Aldevel search index, null if not found.</returns>
        public ISearchIndex GetSearchIndex(IIndexable p_Indexable)
        {
            s_Logger.TraceEntering(MethodInfo.GetCurrentMethod().Name);

            Precondition.NotNull(p_Indexable, () => p_Indexable);

            ISearchIndex index = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_Indexable);

            s_Logger.TraceExiting(MethodInfo.GetCurrentMethod().Name);

            return index;
        }

        /// <summary>
        /// Gets the search index from its name.
        /// </summary>
        /// <param name="p_IndexName">Name of the index.</param>
        /// <returns>The search index, null if not found.</returns>
        public ISearchIndex GetSearchIndex(string p_IndexName)
        {
            s_Logger.TraceEntering(MethodInfo.GetCurrentMethod().Name);

            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            ISearchIndex index = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName);

            s_Logger.TraceExiting(MethodInfo.GetCurrentMethod().Name);

            return index;
        }

        /// <summary>
        /// Gets the field name translator for the specified search index.
        /// </summary>
        /// <param name="p_Index">The search index.</param>
        /// <returns>Instance of <see cref="IFieldNameTranslator"/>.</returns>
        public IFieldNameTranslator GetFieldNameTranslator(ISearchIndex p_Index)
        {
            Precondition.NotNull(p_Index, () => p_Index);

            // Fails through the assert when the index's translator does not implement
            // IFieldNameTranslator.
            var fieldNameTranslator = p_Index.FieldNameTranslator as IFieldNameTranslator;

            Assert.IsNotNull(fieldNameTranslator, "The field name translator must implement the interface \"{0}\".", typeof(IFieldNameTranslator).FullName);

            return fieldNameTranslator;
        }

        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <returns>Instance of <see cref="IDatabaseWrapper"/>.</returns>
        public IDatabaseWrapper GetDatabase()
        {
            return m_SitecoreContext.GetCurrentDatabase();
        }
    }
}
