// Stand-in for the host's Sitecore.ContentSearch.IIndexable: something an index crawls into a document.
namespace Sitecore.ContentSearch
{
    public interface IIndexable
    {
        string AbsolutePath { get; }

        IIndexableId Id { get; }

        IIndexableUniqueId UniqueId { get; }

        string DataSource { get; }

        System.Globalization.CultureInfo Culture { get; }

        System.Collections.Generic.IEnumerable<IIndexableDataField> Fields { get; }

        IIndexableDataField GetFieldByName(string fieldName);

        void LoadAllFields();
    }
}
