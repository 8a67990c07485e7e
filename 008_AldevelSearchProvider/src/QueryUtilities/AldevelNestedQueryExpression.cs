/*
 * Renders a nested query of the form Out=[ [In] query ], with the inner query rendered on its own
 * starting from depth 0.
 */
using System;
using System.Text;

namespace Aldevel.SearchProvider.QueryUtilities
{
  public class AldevelNestedQueryExpression : AldevelQueryExpression
  {
    public string OutField { get; private set; }

    public string InField { get; private set; }

    public AldevelQueryExpression Query { get; private set; }

    public override bool IsEmpty
    {
      get { return String.IsNullOrEmpty(OutField) && String.IsNullOrEmpty(InField) && Query.IsEmpty; }
    }

    public AldevelNestedQueryExpression(string p_Outfield, string p_Infield, AldevelQueryExpression p_Query)
    {
      OutField = p_Outfield;
      InField = p_Infield;
      Query = p_Query;
    }

    protected override void ToStringBuilder(StringBuilder p_Builder, int p_Depth, AldevelQueryExpression p_Parent, bool p_OnlyExpr)
    {
      // Parentheses are added only when nested: out 'a', in 'b' and an inner query rendering 'x'
      // give 'a=[ [b] x ]', or '(a=[ [b] x ])' inside another expression.
      bool isOpenParenthesisAdded = p_Depth > 0;

      if (p_Depth > 0)
      {
        p_Builder.Append('(');
      }

      p_Builder.Append(string.Format("{0}=[ [{1}] {2} ]", OutField, InField, Query.ToString()));

      if (isOpenParenthesisAdded)
      {
        p_Builder.Append(')');
      }

      // The base class then appends any items added through AddExpression, using its own operator
      // and parenthesis rules.
      base.ToStringBuilder(p_Builder, p_Depth, p_Parent, p_OnlyExpr);
    }
  }
}
