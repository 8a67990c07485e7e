// Stand-in for the host's Sitecore.ContentSearch.Sharding.IShardFactory: creates the shards of an index; no index here is sharded.
namespace Sitecore.ContentSearch.Sharding
{
    public interface IShardFactory
    {
    }
}
