// Stand-in for the host's Sitecore.ContentSearch.Sharding.IShardingStrategy: how documents are spread over shards; no index here is sharded.
namespace Sitecore.ContentSearch.Sharding
{
    public interface IShardingStrategy
    {
    }
}
