// Stand-in for the host's Sitecore.ContentSearch.IIndexableDataField: one field of an indexable, as the crawler hands it on.
namespace Sitecore.ContentSearch
{
    public interface IIndexableDataField
    {
        object Id { get; }

        string Name { get; }

        string TypeKey { get; }

        object Value { get; }

        System.Type FieldType { get; }
    }
}
