/*
 * Rule action that marks its boost as positive, so GetEffectiveWeight returns the weight
 * unchanged; the parameterless constructor uses weight 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Aldevel.SearchProvider.Documents;
using Sitecore.Rules;

namespace Aldevel.UI.Rules.Actions
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelBoostAction<T> : BaseBoostAction<T> where T : RuleContext
  {
    public AldevelBoostAction() : this(0)
    {
    }

    public AldevelBoostAction(int p_Weight) : base(true, p_Weight)
    {
    }
  }
}
