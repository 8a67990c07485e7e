/*
 * Index maintenance: checks whether an index is paused or rebuilding by name, and starts rebuild
 * or refresh work returned as IJob handles.
 */
using Sitecore.ContentSearch;

namespace Aldevel.Framework.ContentSearch
{
    public interface IIndexCustodian
    {
        bool IsIndexingPaused(string p_IndexName);
        bool IsRebuilding(string p_IndexName);
        Jobs.IJob RebuildIndex(string p_IndexName);
        Jobs.IJob Refresh(ISearchIndex p_Index, IIndexable p_PathItem);
    }
}
