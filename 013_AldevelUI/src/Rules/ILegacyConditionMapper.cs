using System;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules
{
  /// <summary>
  /// Contract for turning conditions from the older rules system into conditions of the current
  /// one.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ILegacyConditionMapper<TContext> where TContext : RuleContext
  {
    /// <summary>
    /// Maps a legacy condition to a new version of the rules system.
    /// </summary>
    /// <param name="p_Condition">The legacy condition to map.</param><returns>The new condition that represents the legacy condition.</returns>
    IAldevelCondition<TContext> MapCondition(RuleCondition<TContext> p_Condition);
  }
}
