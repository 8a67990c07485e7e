/*
 * Rule action that marks its boost as negative, so GetEffectiveWeight returns minus the weight,
 * e.g. weight 5 gives -5; default weight is 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Aldevel.SearchProvider.Documents;
using Sitecore.Rules;

namespace Aldevel.UI.Rules.Actions
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelReduceBoostAction<T> : BaseBoostAction<T> where T : RuleContext
  {
    public AldevelReduceBoostAction() : this(0)
    {
    }

    public AldevelReduceBoostAction(int p_Weight) : base(false, p_Weight)
    {
    }
  }
}
