// Stand-in for the host's Sitecore.ContentSearch.IIndexableBuiltinFields: the host's own fields of an indexable.
namespace Sitecore.ContentSearch
{
    public interface IIndexableBuiltinFields
    {
        string FullPath { get; }

        object ID { get; }

        string Name { get; }

        string DisplayName { get; }

        string Database { get; }

        string Language { get; }

        int Version { get; }

        object Group { get; }

        object Parent { get; }

        object TemplateId { get; }

        string TemplateName { get; }

        System.Collections.Generic.IEnumerable<Sitecore.Data.ID> Paths { get; }

        string CreatedBy { get; }

        System.DateTime CreatedDate { get; }

        string UpdatedBy { get; }

        System.DateTime UpdatedDate { get; }

        bool IsClone { get; }

        bool IsLatestVersion { get; set; }
    }
}
