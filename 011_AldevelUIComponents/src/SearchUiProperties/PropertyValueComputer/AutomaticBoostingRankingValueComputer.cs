/*
 * Produces the automatic boosting expression for a component. Compute creates a builder from the
 * factory, using the field name translator. It adds the ranking state's profiles, together with
 * the tracker facade, only when boosting is enabled and at least one profile exists. Otherwise the
 * builder's expression is returned without profiles. The incoming current value is not used.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.UI.Components.Expressions;
using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Core.Analytics;
using Aldevel.UI.Core.ServiceLocator;
using System.Linq;

namespace Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer
{
  public class AutomaticBoostingRankingValueComputer : IPropertyValueComputer<AutomaticBoostingProperties>
  {
    private readonly IExpressionBuilderFactory m_ExpressionBuilderFactory;
    private readonly IFieldNameTranslator m_FieldNameTranslator;
    private readonly ITrackerFacade m_TrackerFacade;

    /// <summary>
    /// The parameterless constructor resolves its three dependencies from the static service
    /// registry.
    /// </summary>
    public AutomaticBoostingRankingValueComputer() : this(StaticServiceRegistrer.GetService<IExpressionBuilderFactory>(),
      StaticServiceRegistrer.GetService<IFieldNameTranslator>(),
      StaticServiceRegistrer.GetService<ITrackerFacade>())
    { }

    internal AutomaticBoostingRankingValueComputer(IExpressionBuilderFactory p_ExpressionBuilderFactory, IFieldNameTranslator p_FieldNameTranslator, ITrackerFacade p_TrackerFacade)
    {
      Precondition.NotNull(p_ExpressionBuilderFactory, () => p_ExpressionBuilderFactory);
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
      Precondition.NotNull(p_TrackerFacade, () => p_TrackerFacade);
        
      m_ExpressionBuilderFactory = p_ExpressionBuilderFactory;
      m_FieldNameTranslator = p_FieldNameTranslator;
      m_TrackerFacade = p_TrackerFacade;
    }

    public object Compute(object p_CurrentValue, AutomaticBoostingProperties p_CurrentProperties)
    {
      var automaticBoostingExpressionBuilder = m_ExpressionBuilderFactory.CreateAutomaticBoostingExpressionBuilder(m_FieldNameTranslator);
      // Profiles are added only when boosting is configured, so a missing, disabled or empty state
      // still yields the builder's default expression.
      if (IsAutomaticBoostingConfigured(p_CurrentProperties.RankingState))
      {
        automaticBoostingExpressionBuilder.AddProfiles(p_CurrentProperties.RankingState.Profiles, m_TrackerFacade);
      }

      return automaticBoostingExpressionBuilder.BuildExpression();
    }

    private bool IsAutomaticBoostingConfigured(Aldevel.UI.Core.State.AutomaticBoostingState p_State)
    {
      // The checks run in order, so Enabled and Profiles are read only when the state is non-null,
      // and Any runs only on a non-null profile list.
      return p_State != null && p_State.Enabled && p_State.Profiles != null && p_State.Profiles.Any();
    }
  }
}
