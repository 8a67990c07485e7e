/*
 * Produces a comma-separated list of option names for a related query. constantExpression always
 * comes first; advancedExpression is added when current filters are used, and expression when the
 * current query is used.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;

namespace Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer
{
  public class OptionsToUsePropertyComputer : IPropertyValueComputer<RelatedQueryProperties>
  {
    internal const string ADVANCED_EXPRESSION_OPTION = "advancedExpression";
    internal const string CONSTANT_EXPRESSION_OPTION = "constantExpression";
    internal const string EXPRESSION_OPTION = "expression";
    internal const string SEPARATOR = ",";

    public object Compute(object p_CurrentValue, RelatedQueryProperties p_CurrentModel)
    {
      Precondition.NotNull(p_CurrentModel, () => () => p_CurrentModel);

      IList<string> availableOptions = new List<string>();
      availableOptions.Add(CONSTANT_EXPRESSION_OPTION);

      // A null flag counts as off, e.g. UseCurrentFilters true and UseCurrentQuery null give
      // constantExpression,advancedExpression; both true give
      // constantExpression,advancedExpression,expression.
      if (p_CurrentModel.UseCurrentFilters.HasValue && p_CurrentModel.UseCurrentFilters.Value)
      {
        availableOptions.Add(ADVANCED_EXPRESSION_OPTION);
      }

      if (p_CurrentModel.UseCurrentQuery.HasValue && p_CurrentModel.UseCurrentQuery.Value)
      {
        availableOptions.Add(EXPRESSION_OPTION);
      }

      return string.Join(SEPARATOR, availableOptions);
    }
  }
}
