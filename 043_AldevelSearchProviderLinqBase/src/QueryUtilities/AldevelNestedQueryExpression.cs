/*
 * Renders a nested query, made of an outer field, an inner field and a subquery, in the form
 * OutField=[ [InField] subquery ]. It joins AldevelQueryExpression's rendering through the
 * ToStringBuilder override, so it can sit anywhere in an expression tree.
 */
using System;
using System.Linq;
using System.Text;

using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.LinqBase.QueryUtilities
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelNestedQueryExpression : AldevelQueryExpression
  {
    public string OutField { get; private set; }

    public string InField { get; private set; }

    public AldevelQueryExpression Query { get; private set; }

    public override bool IsEmpty
    {
      get
      {
        // The query counts as empty only when all three parts are empty, so a parent keeps it even
        // with a single field set. Query must not be null here.
        return string.IsNullOrEmpty(this.OutField) && string.IsNullOrEmpty(this.InField) && this.Query.IsEmpty;
      }
    }

    public AldevelNestedQueryExpression(string p_Outfield, string p_Infield, AldevelQueryExpression p_Query)
    {
      this.OutField = p_Outfield;
      this.InField = p_Infield;
      this.Query = p_Query;
    }

    protected override void ToStringBuilder(StringBuilder p_Builder, int p_Depth, AldevelQueryExpression p_Parent, bool p_OnlyExpr)
    {
      bool scope = p_Depth > 0;

      if (p_Depth > 0)
      {
        p_Builder.Append('(');
      }

      // Example: OutField "parent", InField "id" and a Query holding (title="x") give parent=[
      // [id] (title="x") ]. The subquery starts again at depth 0.
      p_Builder.Append(string.Format("{0}=[ [{1}] {2} ]", OutField, InField, Query.ToString()));

      if (scope)
      {
        p_Builder.Append(')');
      }

      // Any expressions added through AddExpression follow directly after, under the And operator
      // set by the base default constructor.
      base.ToStringBuilder(p_Builder, p_Depth, p_Parent, p_OnlyExpr);
    }
  }
}
