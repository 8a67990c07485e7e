// Stand-in for the host's Sitecore.ContentSearch.ComputedFields.IComputedIndexField: a field whose value is computed from an indexable.
namespace Sitecore.ContentSearch.ComputedFields
{
    public interface IComputedIndexField
    {
        string FieldName { get; set; }

        string ReturnType { get; set; }

        object ComputeFieldValue(IIndexable indexable);
    }
}
