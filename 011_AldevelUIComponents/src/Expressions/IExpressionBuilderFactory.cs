/*
 * Factory contract creating each of the three expression builders; only the automatic boosting
 * builder takes an argument, a field name translator.
 */
using Aldevel.Framework.Fields;
using Aldevel.UI.Components.Helpers;

namespace Aldevel.UI.Components.Expressions
{
  public interface IExpressionBuilderFactory
  {
    #region Methods

    IAutomaticBoostingExpressionBuilder CreateAutomaticBoostingExpressionBuilder(
      IFieldNameTranslator p_FieldNameTranslator);

    IBoostExpressionBuilder CreateBoostExpressionBuilder();
    IFilterExpressionBuilder CreateFilterExpressionBuilder();

    #endregion Methods
  }
}
