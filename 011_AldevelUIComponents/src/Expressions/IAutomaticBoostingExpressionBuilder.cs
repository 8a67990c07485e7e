/*
 * Fluent builder contract: AddProfiles takes profile states with a tracker facade and returns the
 * builder for chaining; BuildExpression ends the chain with a RankingScope.
 */
using Aldevel.UI.Core.Analytics;
using Aldevel.UI.Core.Expressions;
using Aldevel.UI.Core.State;
using System.Collections.Generic;

namespace Aldevel.UI.Components.Expressions
{
  public interface IAutomaticBoostingExpressionBuilder
  {
    #region Methods

    IAutomaticBoostingExpressionBuilder AddProfiles(IEnumerable<ProfileState> p_Profiles,
      ITrackerFacade p_TrackerFacade);

    RankingScope BuildExpression();

    #endregion Methods
  }
}
