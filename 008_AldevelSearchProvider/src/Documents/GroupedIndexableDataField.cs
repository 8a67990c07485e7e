using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Documents
{
  /// <summary>
  /// The copies of one field (e.g. a shared field read in several languages) as one field: the
  /// first copy's identity, and each distinct non-empty value once.
  /// </summary>
  public class GroupedIndexableDataField : IIndexableDataField
  {
    private readonly IIndexableDataField m_First;
    private readonly IEnumerable<IIndexableDataField> m_Fields;

    public GroupedIndexableDataField(IEnumerable<IIndexableDataField> p_Fields)
    {
      m_Fields = p_Fields.ToList();
      m_First = m_Fields.First();
    }

    public object Id => m_First.Id;

    public string Name => m_First.Name;

    public string TypeKey => m_First.TypeKey;

    public Type FieldType => m_First.FieldType;

    public object Value
    {
      get
      {
        List<string> values = m_Fields.Select(field => field.Value as string).Where(value => !string.IsNullOrEmpty(value)).Distinct().ToList();
        return values.Count <= 1 ? m_First.Value ?? values.FirstOrDefault() : string.Join(" ", values);
      }
    }
  }
}
