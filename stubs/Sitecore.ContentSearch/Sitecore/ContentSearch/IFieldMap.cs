// Stand-in for the host's Sitecore.ContentSearch.IFieldMap: the per-field settings of an index configuration.
namespace Sitecore.ContentSearch
{
    public interface IFieldMap
    {
    }
}
