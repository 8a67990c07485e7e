/*
 * Factory that turns a Sitecore rule condition into its Aldevel condition wrapper for the same
 * rule context type.
 */
using System;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IAldevelConditionFactory<TContext> where TContext : RuleContext
  {
    IAldevelCondition<TContext> GetCondition(RuleCondition<TContext> p_Condition);
  }
}
