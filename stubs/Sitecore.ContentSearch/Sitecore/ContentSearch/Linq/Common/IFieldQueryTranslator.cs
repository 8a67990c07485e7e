// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.IFieldQueryTranslator: a virtual field, translated to real fields in queries and results.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Common
{
  public interface IFieldQueryTranslator
  {
    TranslatedFieldQuery TranslateFieldQuery(string fieldName, object fieldValue, ComparisonType comparison, FieldNameTranslator fieldNameTranslator);

    IDictionary<string, object> TranslateFieldResult(IDictionary<string, object> fields, FieldNameTranslator fieldNameTranslator);
  }
}
