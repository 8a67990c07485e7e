/*
 * Exposes Sitecore's IndexCustodian operations: pause and rebuild checks by index name, full
 * rebuilds, and refreshes that start from a given item. Started Sitecore jobs are returned wrapped
 * as IJob, and a refresh job also gets a message naming the index and its starting path.
 */
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.Framework.ContentSearch
{
    public class IndexCustodianWrapper : IIndexCustodian
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IContentSearchManager m_ContentSearchManager;

        public IndexCustodianWrapper()
            : this(new ContentSearchManagerWrapper())
        {
        }

        /// <summary>
        /// The manager is not null-checked and is used only by IsIndexingPaused and IsRebuilding.
        /// </summary>
        internal IndexCustodianWrapper(IContentSearchManager p_ContentSearchManager)
        {
            m_ContentSearchManager = p_ContentSearchManager;
        }

        public bool IsIndexingPaused(string p_IndexName)
        {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            // Lookup goes through the wrapper, so an unknown name raises IndexNotFoundException.
            return IndexCustodian.IsIndexingPaused(m_ContentSearchManager.GetIndex(p_IndexName));
        }

        public bool IsRebuilding(string p_IndexName)
        {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            return IndexCustodian.IsRebuilding(m_ContentSearchManager.GetIndex(p_IndexName));
        }

        public IJob RebuildIndex(string p_IndexName)
        {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            // The index is resolved through the static ContentSearchManager directly, so a lookup
            // failure is not translated into IndexNotFoundException.
            return new JobWrapper(IndexCustodian.FullRebuild(ContentSearchManager.GetIndex(p_IndexName)));
        }

        public IJob Refresh(ISearchIndex p_Index, IIndexable p_PathItem)
        {
            Precondition.NotNull(p_Index, () => p_Index);
            Precondition.NotNull(p_PathItem, () => p_PathItem);

            // The path is computed before the job starts so it can go into the job's first
            // message.
            string rootCrawlingLog = GetItemPath(p_PathItem);

            IJob job = new JobWrapper(IndexCustodian.Refresh(p_Index, p_PathItem));
            job.AddMessage("Index Refresh for " + p_Index.Name + " starting at " + rootCrawlingLog);

            // The log uses AbsolutePath as is, which can be empty even when the job message used
            // the fallback path.
            s_Logger.Debug("A refresh job has started at crawler root: '{0}'¸ The job's state is: '{1}'", p_PathItem.AbsolutePath, job.Status.State);

            return job;
        }

        private string GetItemPath(IIndexable p_Item)
        {
            // An empty AbsolutePath falls back to FullPath when the item exposes built-in fields.
            // Otherwise the result is an empty string.
            string path = p_Item.AbsolutePath;

            if (string.IsNullOrEmpty(path))
            {
                IIndexableBuiltinFields builtinItem = p_Item as IIndexableBuiltinFields;
                path = builtinItem != null ? builtinItem.FullPath : "";
            }

            return path;
        }
    }
}
