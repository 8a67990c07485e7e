// Stand-in for the host's Sitecore.ContentSearch.MappingTargetType: what document fields are mapped onto in a result type.
namespace Sitecore.ContentSearch
{
    public enum MappingTargetType
    {
        Property,
        Indexer
    }
}
