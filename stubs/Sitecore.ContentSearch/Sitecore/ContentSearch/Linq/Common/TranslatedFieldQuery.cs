// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.TranslatedFieldQuery: the field comparisons a virtual field stands for.
using System;
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Common
{
  public class TranslatedFieldQuery
  {
    public TranslatedFieldQuery()
    {
      FieldComparisons = new List<Tuple<string, object, ComparisonType>>();
    }

    public ICollection<Tuple<string, object, ComparisonType>> FieldComparisons { get; set; }
  }
}
