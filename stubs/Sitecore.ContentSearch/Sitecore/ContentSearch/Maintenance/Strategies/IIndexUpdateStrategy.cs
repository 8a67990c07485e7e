// Stand-in for the host's Sitecore.ContentSearch.Maintenance.Strategies.IIndexUpdateStrategy: decides when an index is updated; an index initializes its strategies.
namespace Sitecore.ContentSearch.Maintenance.Strategies
{
    public interface IIndexUpdateStrategy
    {
        void Initialize(ISearchIndex index);
    }
}
