// Stand-in for the host's Sitecore.ContentSearch.ISearchIndex: a search index the host knows by name.
namespace Sitecore.ContentSearch
{
    public interface ISearchIndex
    {
        string Name { get; }

        ProviderIndexConfiguration Configuration { get; set; }

        AbstractFieldNameTranslator FieldNameTranslator { get; }

        Maintenance.IIndexPropertyStore PropertyStore { get; }

        ISearchIndexSummary Summary { get; }

        Abstractions.IObjectLocator Locator { get; }

        IProviderSearchContext CreateSearchContext(Security.SearchSecurityOptions options = Security.SearchSecurityOptions.EnableSecurityCheck);

        void Initialize();

        void Rebuild();

        void Refresh(IIndexable indexableStartingPoint);

        void Update(IIndexableUniqueId indexableUniqueId);

        void Delete(IIndexableId indexableId);
    }
}
