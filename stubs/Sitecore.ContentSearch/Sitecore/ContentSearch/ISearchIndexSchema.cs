// Stand-in for the host's Sitecore.ContentSearch.ISearchIndexSchema: the field names an index holds.
using System.Collections.Generic;

namespace Sitecore.ContentSearch
{
    public interface ISearchIndexSchema
    {
        ICollection<string> AllFieldNames { get; }
    }
}
