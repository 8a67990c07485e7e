// Stand-in for the host's Sitecore.ContentSearch.IProviderDeleteContext: a batch of index deletions.
namespace Sitecore.ContentSearch
{
    public interface IProviderDeleteContext : IProviderOperationContext
    {
    }
}
