// Stand-in for the host's Sitecore.ContentSearch.IIndexOperations: adds, updates and deletes the documents of indexables.
namespace Sitecore.ContentSearch
{
    public interface IIndexOperations
    {
        void Update(IIndexable indexable, IProviderUpdateContext context, ProviderIndexConfiguration indexConfiguration);

        void Add(IIndexable indexable, IProviderUpdateContext context, ProviderIndexConfiguration indexConfiguration);

        void Delete(IIndexable indexable, IProviderUpdateContext context);

        void Delete(IIndexableId id, IProviderUpdateContext context);

        void Delete(IIndexableUniqueId indexableUniqueId, IProviderUpdateContext context);
    }
}
