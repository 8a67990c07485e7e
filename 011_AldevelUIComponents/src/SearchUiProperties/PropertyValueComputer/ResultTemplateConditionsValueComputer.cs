/*
 * Merges a property set's template conditions into its field conditions under the "_template" key.
 * Compute normalizes each template ID, unions it with IDs already stored there, and writes the
 * comma-joined result back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.UI.Components.ModelProperties.ResultsList;

namespace Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer
{
  public class ResultTemplateConditionsValueComputer : IPropertyValueComputer<ResultTemplateProperties>
  {
    private const string TEMPLATE_ID_SEPARATOR = ",";
    private const string HYPHEN = "-";
    private const char TEMPLATE_ID_START_CHARACTER = '{';
    private const char TEMPLATE_ID_END_CHARACTER = '}';

    public object Compute(object p_CurrentValue, ResultTemplateProperties p_CurrentProperties)
    {
      // When FieldConditions is set, this is that same dictionary, so the write below updates the
      // caller's properties in place.
      var fieldConditionsList = p_CurrentProperties.FieldConditions ?? new Dictionary<string, string>();

      // Union drops duplicates and keeps first-seen order: "{AB-CD}" plus existing "X,ABCD" gives
      // "ABCD,X".
      var templatesToUse = p_CurrentProperties.TemplateConditions.Select(FormatTemplateId).Union(GetTemplateCondition(p_CurrentProperties));
      if (templatesToUse.Any())
      {
        fieldConditionsList["_template"] = string.Join(TEMPLATE_ID_SEPARATOR, templatesToUse);
      }

      return fieldConditionsList;
    }

    private string FormatTemplateId(string p_TemplateId)
    {
      // Strips all leading and trailing braces and every hyphen.
      return p_TemplateId.Trim(TEMPLATE_ID_START_CHARACTER, TEMPLATE_ID_END_CHARACTER).Replace(HYPHEN, string.Empty);
    }

    private IEnumerable<string> GetTemplateCondition(ResultTemplateProperties p_CurrentProperties)
    {
      if (p_CurrentProperties.FieldConditions == null || !p_CurrentProperties.FieldConditions.ContainsKey("_template"))
      {
        return Enumerable.Empty<string>();
      }

      // Stored IDs are split but not normalized.
      return p_CurrentProperties.FieldConditions["_template"].Split(TEMPLATE_ID_SEPARATOR[0]);
    }
  }
}
