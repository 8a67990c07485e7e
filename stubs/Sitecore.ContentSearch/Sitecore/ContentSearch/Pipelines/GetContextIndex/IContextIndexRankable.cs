// Stand-in for the host's Sitecore.ContentSearch.Pipelines.GetContextIndex.IContextIndexRankable: an index that ranks itself as context index of an indexable.
namespace Sitecore.ContentSearch.Pipelines.GetContextIndex
{
    public interface IContextIndexRankable
    {
        int GetContextIndexRanking(IIndexable indexable);
    }
}
