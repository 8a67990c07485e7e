/*
 * List view that wraps each element of a JSON array as a SearchResult. SearchResponse uses it for
 * top-level results and SearchResult uses it for attachments and child results. An element that is
 * not a string-keyed dictionary is passed on as null content.
 */
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class SearchResults : ListWrapper<SearchResult>
  {
    // Constructors ------------------------------------------------------------
    public SearchResults(System.Collections.IList p_Content)
      : base(p_Content)
    {
    }

    // Overrides ---------------------------------------------------------------
    protected override SearchResult ConvertValue(object p_Value)
    {
      return new SearchResult(p_Value as System.Collections.Generic.IDictionary<string, object>);
    }
  }
}
