/*
 * Builds a boost expression from query ranking properties and returns it as the property value;
 * the current value is ignored. A new builder from the factory receives the boosting rules only
 * when there are any. Its built expression is returned either way, so with no rules the result is
 * whatever an empty builder produces. The factory comes from the static service registrar or the
 * internal constructor.
 */
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Expressions;
using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer
{
  public class RankingScopeValueComputer : IPropertyValueComputer<QueryRankingProperties>
  {
    private readonly IExpressionBuilderFactory m_ExpressionBuilderFactory;

    public RankingScopeValueComputer() : this(StaticServiceRegistrer.GetService<IExpressionBuilderFactory>())
    {
    }

    internal RankingScopeValueComputer(IExpressionBuilderFactory p_ExpressionBuilderFactory)
    {
      Precondition.NotNull(p_ExpressionBuilderFactory, () => () => p_ExpressionBuilderFactory);

      m_ExpressionBuilderFactory = p_ExpressionBuilderFactory;
    }

    public object Compute(object p_CurrentValue, QueryRankingProperties p_CurrentProperties)
    {
      Precondition.NotNull(p_CurrentProperties, () => () => p_CurrentProperties);

      var boostExpressionBuilder = m_ExpressionBuilderFactory.CreateBoostExpressionBuilder();

      // A null or empty rule list skips AddBoostingRules entirely.
      if (p_CurrentProperties.BoostingRules != null && p_CurrentProperties.BoostingRules.Any())
      {
        boostExpressionBuilder.AddBoostingRules(p_CurrentProperties.BoostingRules);
      }

      return boostExpressionBuilder.BuildExpression();
    }
  }
}
