/*
 * Adapts the static Sitecore IndexCustodian to IIndexCustodian, resolving indexes by name through
 * an IContentSearchManager and handing started jobs back wrapped as IJob. Refresh also labels its
 * job with a status message built from the crawl root's path, then logs the job's initial state.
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
    private readonly IContentSearchManager m_ContentSearchManager;
    private static readonly ILogger          s_Logger                 = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The public constructor binds to ContentSearchManagerWrapper; the internal one lets another
    /// IContentSearchManager be supplied.
    /// </summary>
    public IndexCustodianWrapper() : this(new ContentSearchManagerWrapper())
    {
    }

    internal IndexCustodianWrapper(IContentSearchManager p_ContentSearchManager)
    {
      m_ContentSearchManager = p_ContentSearchManager;
    }

    public bool IsIndexingPaused(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => () => p_IndexName);

      return IndexCustodian.IsIndexingPaused(m_ContentSearchManager.GetIndex(p_IndexName));
    }

    public bool IsRebuilding(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => () => p_IndexName);

      return IndexCustodian.IsRebuilding(m_ContentSearchManager.GetIndex(p_IndexName));
    }

    public IJob RebuildIndex(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => () => p_IndexName);

      return new JobWrapper93(IndexCustodian.FullRebuild(ContentSearchManager.GetIndex(p_IndexName), IndexingOptions.Default, true));
    }

    public IJob Refresh(ISearchIndex p_Index, IIndexable p_PathItem)
    {
      Precondition.NotNull(p_Index, () => () => p_Index);
      Precondition.NotNull(p_PathItem, () => () => p_PathItem);

      var itemPath = GetItemPath(p_PathItem);

      var refreshJob = new JobWrapper93(IndexCustodian.Refresh(p_Index, p_PathItem));
      // The string overload of AddMessage appends to the job status's Messages collection, so this
      // label sits among the job's own status messages.
      refreshJob.AddMessage($"Index Refresh for {p_Index.Name} starting at {itemPath}");

      s_Logger.Debug("A refresh job has started at crawler root: '{0}'¸ The job's state is: '{1}'",
        p_PathItem.AbsolutePath, refreshJob.Status.State);
      return refreshJob;
    }

    private string GetItemPath(IIndexable p_Item)
    {
      string path;

      path = p_Item.AbsolutePath;

      // An empty AbsolutePath falls back to FullPath when the item implements
      // IIndexableBuiltinFields; otherwise the result is an empty string, never null, and the
      // message then ends with "starting at ".
      if (string.IsNullOrEmpty(path))
      {
        path = (p_Item as IIndexableBuiltinFields)?.FullPath ?? "";
      }

      return path;
    }
  }
}
