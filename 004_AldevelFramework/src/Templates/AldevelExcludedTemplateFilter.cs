/*
 * Decides whether a template ID belongs to an excluded set for a database. The set is the items
 * under the two template root paths whose own template is one of the two base template IDs. It is
 * built once per database name by walking each existing root recursively through the children
 * fetcher. It then stays in a static dictionary shared by all instances until ResetCache clears
 * it. IsTemplateExcluded compares against that list ignoring case.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Templates
{
    public class AldevelExcludedTemplateFilter : IAldevelExcludedTemplateFilter
    {
        internal const string BASE_TEMPLATE_ID = "AB86861A-6030-46C5-B394-E8F99E8B87DB";
        internal const string BASE_FOLDER_TEMPLATE_ID = "A87A00B1-E6DB-45AB-8B54-636FEC3B5523";
        internal const string ALDEVEL_MODULE_ROOT_PATH = "/sitecore/templates/AldevelModule";
        internal const string ALDEVEL_HIVE_ROOT_PATH = "/sitecore/templates/Aldevel Hive";

        /// <summary>
        /// The cache is keyed by database name. It is static and concurrent, so every filter
        /// instance and thread reads the same cached lists.
        /// </summary>
        private static readonly IDictionary<string, IList<string>> s_TemplatesToExcludeCache = new ConcurrentDictionary<string, IList<string>>();

        private readonly string[] m_RootCrawlingPaths = { ALDEVEL_MODULE_ROOT_PATH, ALDEVEL_HIVE_ROOT_PATH };
        private readonly string[] m_BaseTemplateIds = { BASE_TEMPLATE_ID, BASE_FOLDER_TEMPLATE_ID };
        private readonly IItemChildrenFetcher m_ItemChildrenFetcher;

        public AldevelExcludedTemplateFilter() :
            this(new ItemChildrenFetcher())
        {
        }

        

        internal AldevelExcludedTemplateFilter(IItemChildrenFetcher p_ItemChildrenFetcher)
        {
            Precondition.NotNull(p_ItemChildrenFetcher, () => p_ItemChildrenFetcher);

            m_ItemChildrenFetcher = p_ItemChildrenFetcher;
        }

        private IList<string> GetTemplateIdsToExcludeFromCache(IDatabaseWrapper p_DatabaseWrapper)
        {
            IList<string> templatesToExcludeFromCache;
            // If two callers miss at once, both crawl, and the later assignment overwrites the
            // earlier list.
            if (!s_TemplatesToExcludeCache.TryGetValue(p_DatabaseWrapper.Name, out templatesToExcludeFromCache))
            {
                // ToList forces the lazy crawl, so the cache holds a finished list rather than a
                // query that would crawl again on every read.
                templatesToExcludeFromCache = GetTemplatesIdsToExclude(p_DatabaseWrapper).ToList();
                s_TemplatesToExcludeCache[p_DatabaseWrapper.Name] = templatesToExcludeFromCache;
            }

            return templatesToExcludeFromCache;
        }

        private IEnumerable<string> GetTemplatesIdsToExclude(IDatabaseWrapper p_DatabaseWrapper)
        {
            // Roots missing from the database return null and are skipped. A database with neither
            // root therefore caches an empty list and excludes nothing.
            return m_RootCrawlingPaths.Select(p_DatabaseWrapper.GetItem)
                                    .Where(root => root != null)
                                    .SelectMany(GetChildrenTemplatesIdsForRootItem);
        }

        private IEnumerable<string> GetChildrenTemplatesIdsForRootItem(IItem p_RootItem)
        {
            return m_ItemChildrenFetcher.GetChildrenRecursivelyForItem(p_RootItem)
                                .Where(item => m_BaseTemplateIds.Any(baseTemplate => item.TemplateID.EqualsIgnoreCase(baseTemplate)))
                                .Select(item => item.ID.Guid.ToString().ToLowerInvariant());
        }

        public bool IsTemplateExcluded(IDatabaseWrapper p_DatabaseWrapper, string p_TemplateId)
        {
            Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);
            Precondition.NotEmpty(p_TemplateId, () => p_TemplateId);

            return GetTemplateIdsToExcludeFromCache(p_DatabaseWrapper).Any(templateId => templateId.EqualsIgnoreCase(p_TemplateId));
        }

        internal void ResetCache()
        {
            s_TemplatesToExcludeCache.Clear();
        }
    }
}
