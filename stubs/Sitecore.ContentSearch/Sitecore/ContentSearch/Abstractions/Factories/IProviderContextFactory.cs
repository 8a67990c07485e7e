// Stand-in for the host's Sitecore.ContentSearch.Abstractions.Factories.IProviderContextFactory: creates the delete, update and search contexts of an index.
using Sitecore.ContentSearch.Security;

namespace Sitecore.ContentSearch.Abstractions.Factories
{
    public interface IProviderContextFactory
    {
        IProviderDeleteContext CreateDeleteContext(ISearchIndex searchIndex);

        IProviderUpdateContext CreateUpdateContext(ISearchIndex searchIndex);

        IProviderSearchContext CreateSearchContext(ISearchIndex searchIndex, SearchSecurityOptions options);
    }
}
