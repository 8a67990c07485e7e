// Stand-in for the host's Sitecore.ContentSearch.Sharding.Shard: a part of a sharded index; no index here is sharded.
namespace Sitecore.ContentSearch.Sharding
{
    public class Shard
    {
        public int Id { get; set; }
    }
}
