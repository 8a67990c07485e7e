using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;

namespace Aldevel.UI.Components.Expressions
{
  /// <summary>
  /// This expression builder factory will in charge of creating all type of expression builders
  /// </summary>
  public class ExpressionBuilderFactory : IExpressionBuilderFactory
  {
    private readonly IRulesHelper m_RulesHelper;
    private readonly IQueryNodeOptimizer m_QueryNodeOptimizer;
    private readonly IFilterExpressionBuilderHelper m_ExpressionBuilderHelper;

    /// <summary>
    /// The shared dependencies are handed to every builder this factory creates.
    /// </summary>
    public ExpressionBuilderFactory(IRulesHelper p_RulesHelper, IQueryNodeOptimizer p_QueryNodeOptimizer, IFilterExpressionBuilderHelper p_FilterExpressionBuilderHelper)
    {
      Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);
      Precondition.NotNull(p_QueryNodeOptimizer, () => p_QueryNodeOptimizer);
      Precondition.NotNull(p_FilterExpressionBuilderHelper, () => p_FilterExpressionBuilderHelper);

      m_RulesHelper = p_RulesHelper;
      m_QueryNodeOptimizer = p_QueryNodeOptimizer;
      m_ExpressionBuilderHelper = p_FilterExpressionBuilderHelper;
    }

    /// <summary>
    /// Create a new instance of an AutomaticBoostingExpressionBuilder
    /// </summary>
    /// <param name="p_FieldNameTranslator">An instance of IFieldNameTranslator that will be used inside the expression builder</param>
    /// <returns>Returns an instance of an AutomaticBoostingExpressionBuilder</returns>
    public IAutomaticBoostingExpressionBuilder CreateAutomaticBoostingExpressionBuilder(IFieldNameTranslator p_FieldNameTranslator)
    {
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);

      // Uses the translator given by the caller, not a registered one, and each call returns a new
      // builder with its own empty list.
      return new AutomaticBoostingExpressionBuilder(p_FieldNameTranslator);
    }

    /// <summary>
    /// Create a new instance of a BoostExpressionBuilder
    /// </summary>
    /// <returns>Returns an instance of a BoostExpressionBuilder</returns>
    public IBoostExpressionBuilder CreateBoostExpressionBuilder()
    {
      // A new builder is created on each call because builders collect state as rules are added.
      return new BoostExpressionBuilder(m_RulesHelper, m_QueryNodeOptimizer);
    }

    /// <summary>
    /// Create a new instance of a FilterExpressionBuilder
    /// </summary>
    /// <returns>Returns an instance of a FilterExpressionBuilder</returns>
    public IFilterExpressionBuilder CreateFilterExpressionBuilder()
    {
      // Shares the same rules helper and filter helper as every other builder from this factory.
      return new FilterExpressionBuilder(m_RulesHelper, m_ExpressionBuilderHelper);
    }
  }
}
