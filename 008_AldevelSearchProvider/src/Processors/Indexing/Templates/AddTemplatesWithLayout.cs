/*
 * Adds to the pipeline arguments each template whose standard values carry a layout, together with
 * the templates of items under each database's branches root that have a layout. The combined list
 * is built once per index name and stored in the template cache. Later runs for that index copy it
 * from the cache and do not read the databases or crawl again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Templates;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates {
    public class AddTemplatesWithLayout : IProcessor<AldevelIndexingGetTemplatesArgs> {
        static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        readonly ITemplateCache m_TemplateCache;
        readonly ITemplateManager m_TemplateManager;
        readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
        readonly IItemsWithLayoutCrawlerFactory m_CrawlerFactory;

        /// <summary>
        /// Uses the shared TemplateCache.Singleton, so templates cached here are also seen by
        /// IncludeBaseTemplates.
        /// </summary>
        public AddTemplatesWithLayout()
            : this(TemplateCache.Singleton, new TemplateManagerWrapper(), new AldevelIndexFetcher(), new ItemsWithLayoutCrawlerFactory()) {
        }

        /// <summary>
        /// Guards only the rebuild in Process. It belongs to this instance, so it serialises
        /// rebuilds only among threads that share this processor object.
        /// </summary>
        readonly object m_Lock = new object();

        internal AddTemplatesWithLayout(ITemplateCache p_TemplateCache, ITemplateManager p_TemplateManager, IAldevelIndexFetcher p_AldevelIndexFetcher, IItemsWithLayoutCrawlerFactory p_CrawlerFactory) {
            Precondition.NotNull(p_TemplateCache, () => p_TemplateCache);
            Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
            Precondition.NotNull(p_CrawlerFactory, () => p_CrawlerFactory);

            m_TemplateCache = p_TemplateCache;
            m_TemplateManager = p_TemplateManager;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
            m_CrawlerFactory = p_CrawlerFactory;
        }

        /// <summary>
        /// Appends to p_Args.Templates and keeps what earlier processors put there, so the list may
        /// hold duplicates after this step.
        /// </summary>
        public void Process(AldevelIndexingGetTemplatesArgs p_Args) {
            Precondition.NotNull(p_Args, () => p_Args);

            int originalCount = p_Args.Templates.Count;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            IEnumerable<ITemplate> templates;

            // TryGetTemplates returns true for a cached index even when its list is empty, so an
            // index cached with zero templates is not rebuilt.
            if (!m_TemplateCache.TryGetTemplates(p_Args.IndexName, out templates)) {
                lock (m_Lock) {
                    // The second check under the lock lets a thread that waited reuse the result
                    // another thread just cached, instead of crawling again.
                    if (!m_TemplateCache.TryGetTemplates(p_Args.IndexName, out templates)) {
                        s_Logger.Debug("Caching templates for index \"{0}\".", p_Args.IndexName);

                        ISearchIndex searchIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_Args.IndexName);
                        // ToArray runs both queries here, so the cache gets a fixed collection
                        // rather than a query that would hit the databases and crawl on every
                        // read.
                        templates = GetAllTemplatesWithLayout(p_Args.IndexDatabases).Union(GetAllTemplatesWithLayoutFromBranches(searchIndex, p_Args.IndexDatabases)).ToArray();

                        m_TemplateCache.SetTemplates(p_Args.IndexName, templates);
                    }
                }
            }

            templates.ForEach(p_Args.Templates.Add);
            stopwatch.Stop();

            s_Logger.Debug("Gathered templates with layout for index \"{0}\". Templates before: {1}. Templates after: {2}. Duration: {3}.", p_Args.IndexName, originalCount, p_Args.Templates.Count, stopwatch.Elapsed);
        }

        /// <summary>
        /// Keys by the template's ID string, so a template found in several databases appears once,
        /// and the last database enumerated wins. For databases A then B that both hold template X,
        /// the result keeps B's X.
        /// </summary>
        IEnumerable<ITemplate> GetAllTemplatesWithLayout(IEnumerable<IDatabaseWrapper> p_IndexDatabases) {
            Dictionary<string, ITemplate> withLayout = new Dictionary<string, ITemplate>();

            p_IndexDatabases.ForEach(database => {
                m_TemplateManager.GetTemplates(database).Where(template => TemplateHasLayout(database, template)).ForEach(template => withLayout[template.ID] = template);
            });
            
            return withLayout.Values;
        }

        IEnumerable<ITemplate> GetAllTemplatesWithLayoutFromBranches(ISearchIndex p_SearchIndex, IEnumerable<IDatabaseWrapper> p_IndexDatabases) {
            // A database with no item at the branches root yields null and is skipped. Each root
            // is crawled with inbound filtering on, and Distinct removes templates found in
            // several databases.
            return p_IndexDatabases.SelectOrDefault(database => database.GetItem(Sitecore.ItemIDs.BranchesRoot.ToString()))
                .Where(branchItem => branchItem != null).SelectMany(branchItem => m_CrawlerFactory.Create(p_SearchIndex, branchItem, true).GetTemplates()).Distinct(new TemplateEqualityComparer());
        }

        bool TemplateHasLayout(IDatabaseWrapper p_Database, ITemplate p_Template) {
            // With no standard values holder there is nothing to carry a layout, so no item lookup
            // is made.
            if (Sitecore.Data.ID.IsNullOrEmpty(p_Template.StandardValueHolderId)) {
                return false;
            }

            IItem standardValues = p_Database.GetItem(p_Template.StandardValueHolderId.ToString());

            return standardValues != null && standardValues.Visualization != null && standardValues.Visualization.Layout != null;
        }
    }
}
