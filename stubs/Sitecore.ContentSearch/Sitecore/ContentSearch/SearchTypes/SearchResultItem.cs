// Stand-in for the host's Sitecore.ContentSearch.SearchTypes.SearchResultItem: a search result, its index fields by name.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.SearchTypes
{
  public class SearchResultItem
  {
    public SearchResultItem()
    {
      Fields = new Dictionary<string, object>();
    }

    public Dictionary<string, object> Fields { get; private set; }

    [IndexField("sysrowid")]
    public long SysRowId { get; set; }

    /// <summary>The item's ID and those of its ancestors.</summary>
    [IndexField("_path")]
    public List<Sitecore.Data.ID> Paths { get; set; }

    [IndexField("_template")]
    public Sitecore.Data.ID TemplateId { get; set; }

    /// <summary>The item URI of the version the document was built from.</summary>
    [IndexField("_uniqueid")]
    public Sitecore.Data.ItemUri Uri { get; set; }

    [IndexField("_name")]
    public string Name { get; set; }

    [IndexField("_language")]
    public string Language { get; set; }

    /// <summary>The field's value as text, or null when the result has no such field.</summary>
    public string this[string key]
    {
      get
      {
        object value;
        return Fields.TryGetValue(key, out value) && value != null ? value.ToString() : null;
      }

      set
      {
        Fields[key] = value;
      }
    }

    public object this[ObjectIndexerKey key]
    {
      get
      {
        object value;
        return Fields.TryGetValue(key.Key, out value) ? value : null;
      }

      set
      {
        Fields[key.Key] = value;
      }
    }
  }
}
