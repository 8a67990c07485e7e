using System;
using Aldevel.UI.Rules.Actions;
using Sitecore.Rules;
using Sitecore.Rules.Actions;

namespace Aldevel.UI.Rules
{
  /// <summary>
  /// Contract for turning rule actions from the older rules system into boost actions of the
  /// current one.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ILegacyActionMapper<TContext> where TContext : RuleContext
  {
    /// <summary>
    /// Maps a legacy action to a new version of the rules system.
    /// </summary>
    /// <param name="p_RuleAction">The legacy action to map.</param><returns>The new action that represents the legacy action.</returns>
    BaseBoostAction<TContext> MapAction(RuleAction<TContext> p_RuleAction);
  }
}
