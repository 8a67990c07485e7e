using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Documents;
using Sitecore.Diagnostics;
using Sitecore.Rules;
using Sitecore.Rules.Actions;

namespace Aldevel.UI.Rules.Actions
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public abstract class BaseBoostAction<T> : RuleAction<T> where T : RuleContext
  {
    /// <summary>
    /// Gets the the rule value that increases the document's Aldevel for Sitecore rank.
    /// </summary>
    public bool IsPositiveBoost { get; set; }

    /// <summary>
    /// Gets the value that represents the UpWeight applied to the items that verifies this rule.
    /// </summary>
    public int Weight { get; set; }

    /// <summary>
    /// The sign is fixed by the subclass, and Weight is kept unsigned in meaning.
    /// </summary>
    protected BaseBoostAction(bool p_IsPositiveBoost, int p_Weight)
    {
      IsPositiveBoost = p_IsPositiveBoost;
      Weight = p_Weight;
    }

    /// <summary>
    /// The apply method is not useful for us since we relie on the QueryExpression static method to
    /// apply rules.
    /// </summary>
    /// <param name="p_RuleContext"></param>
    public override void Apply(T p_RuleContext)
    {
    }


    /// <summary>
    /// Return the actual weight to apply by taking into account wether it is a positive or negative boost.
    /// </summary>
    /// <returns>The actual weate to apply to items: positive or negative</returns>
    public int GetEffectiveWeight()
    {
      // Weight is used as given; a negative Weight flips the sign, so a reduce boost of -3 yields
      // +3. With Weight 5, a positive boost gives 5 and a negative one gives -5.
      return IsPositiveBoost ? Weight : -1 * Weight;
    }
  }
}
