// Stand-in for the host's Sitecore.ContentSearch.IDocumentBuilderOptions: what an index configuration puts into documents.
using System.Collections.Generic;
using System.Xml;
using Sitecore.ContentSearch.ComputedFields;

namespace Sitecore.ContentSearch
{
    public interface IDocumentBuilderOptions
    {
        HashSet<IComputedIndexField> ComputedIndexFields { get; }

        bool IndexAllFields { get; set; }

        IEnumerable<string> IncludedTemplates { get; }

        IEnumerable<string> ExcludedTemplates { get; }

        IEnumerable<string> IncludedFields { get; }

        IEnumerable<string> ExcludedFields { get; }

        bool HasIncludedTemplates { get; }

        bool HasExcludedTemplates { get; }

        bool HasIncludedFields { get; }

        bool HasExcludedFields { get; }

        void AddComputedIndexField(XmlNode configNode);

        bool ExcludeAllSpecialFields { get; set; }

        IEnumerable<string> ExcludedTemplateFields { get; }

        IEnumerable<string> ExcludedMediaFields { get; }

        bool HasExcludedTemplateFields { get; }

        bool HasExcludedMediaFields { get; }

        string Tags { get; set; }
    }
}
