// Stand-in for the host's Sitecore.ContentSearch.Maintenance.IndexCustodian: runs an index's rebuild or refresh as a background job in the "Indexing" category.
using System.Linq;
using Sitecore.Jobs;

namespace Sitecore.ContentSearch.Maintenance
{
    public static class IndexCustodian
    {
        public static Job FullRebuild(ISearchIndex index)
        {
            return JobManager.Start(new JobOptions("Index_Update_IndexName=" + index.Name, "Indexing", "shell", index, "Rebuild", new object[0]));
        }

        // The newer hosts' form; the options and the flag (whether the job runs alone) change nothing here.
        public static Job FullRebuild(ISearchIndex index, IndexingOptions options, bool isRemote)
        {
            return FullRebuild(index);
        }

        public static Job Refresh(ISearchIndex index, IIndexable indexableStartingPoint)
        {
            return JobManager.Start(new JobOptions("Index_Refresh_IndexName=" + index.Name, "Indexing", "shell", index, "Refresh", new object[] { indexableStartingPoint }));
        }

        public static bool IsRebuilding(ISearchIndex index)
        {
            return JobManager.GetJobs().Any(job => job.Name == "Index_Update_IndexName=" + index.Name && !job.IsDone);
        }

        // Indexing is paused by nothing in this stand-in.
        public static bool IsIndexingPaused(ISearchIndex index)
        {
            return false;
        }
    }
}
