/*
 * Builds a query string from a tree of text terms and nested groups, where each group joins its
 * children with one operator. Callers add terms with AddExpression, which drops null, empty or
 * empty-group input. ToString then walks the tree depth first through ToStringBuilder, adding
 * parentheses only where a nested group or a multi-word term needs them.
 */
using System;
using System.Collections;
using System.Text;

using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.LinqBase.QueryUtilities
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelQueryExpression
  {
    /// <summary>
    /// Fixed at construction, AND when none is given; it chooses the text placed before and between
    /// this group's children.
    /// </summary>
    private readonly AldevelOperatorEnum m_Operator;
    /// <summary>
    /// Holds strings and AldevelQueryExpression instances in insertion order; the two AddExpression
    /// overloads add nothing else.
    /// </summary>
    private readonly ArrayList m_Expressions = new ArrayList();

    public AldevelQueryExpression()
    {
      m_Operator = AldevelOperatorEnum.And;
    }

    public AldevelQueryExpression(AldevelOperatorEnum p_Operator)
    {
      m_Operator = p_Operator;
    }

    public virtual bool IsEmpty
    {
      get { return m_Expressions.Count == 0; }
    }

    public void AddExpression(string p_Expression)
    {
      if (!string.IsNullOrEmpty(p_Expression))
      {
        m_Expressions.Add(p_Expression);
      }
    }

    public void AddExpression(AldevelQueryExpression p_Expression)
    {
      if (p_Expression != null && !p_Expression.IsEmpty)
      {
        m_Expressions.Add(p_Expression);
      }
    }

    public override string ToString()
    {
      StringBuilder query = new StringBuilder();
      // Starting at depth 0 with no parent means the root group itself is never wrapped in
      // parentheses.
      ToStringBuilder(query, 0, null, true);
      return query.ToString();
    }

    protected virtual void ToStringBuilder(StringBuilder p_Builder, int p_Depth, AldevelQueryExpression p_Parent, bool p_OnlyExpr)
    {
      bool onlyExpr = p_OnlyExpr;
      // A group below the root gets parentheses when it has more than one child, and a NOT group
      // always gets them, so "NOT a" stays bound inside its parent.
      bool scope = p_Depth > 0 && (m_Expressions.Count > 1 || m_Operator == AldevelOperatorEnum.Not);

      // A nested AND or OR group under a parent with the same operator needs no parentheses.
      if (p_Parent != null && m_Operator == p_Parent.m_Operator)
      {
        if (m_Operator == AldevelOperatorEnum.And || m_Operator == AldevelOperatorEnum.Or)
        {
          scope = false;
        }
      }

      if (scope)
      {
        p_Builder.Append('(');
      }

      // Raw strings skip wrapping only while every level above held a single child: a root AND of
      // "a b" and "c" turns this off and gives "(a b) c", while a root holding only "a b" gives "a
      // b".
      if (onlyExpr && m_Expressions.Count > 1)
      {
        onlyExpr = false;
      }

      string operatorString;
      string joinString;

      // NOT prefixes the first child and also joins the rest, so children a and b give "NOT a NOT
      // b"; AND joins with a plain space.
      switch (m_Operator)
      {
        case AldevelOperatorEnum.Not:
          operatorString = "NOT ";
          joinString = " NOT ";
          break;
        case AldevelOperatorEnum.Or:
          operatorString = string.Empty;
          joinString = " OR ";
          break;
        default:
          operatorString = string.Empty;
          joinString = " ";
          break;
      }

      bool hasPreviousPart = false;

      foreach (object expression in m_Expressions)
      {
        if (hasPreviousPart)
        {
          p_Builder.Append(joinString);
        }
        else
        {
          p_Builder.Append(operatorString);

          hasPreviousPart = true;
        }

        AldevelQueryExpression nestedExpression = expression as AldevelQueryExpression;

        if (nestedExpression != null)
        {
          nestedExpression.ToStringBuilder(p_Builder, p_Depth + 1, this, onlyExpr);
          continue;
        }

        // Anything that is not a nested group was added as a string, so this cast holds.
        string stringExpression = (string)expression;

        if (onlyExpr || IsAtomicString(stringExpression))
        {
          p_Builder.Append(stringExpression);
          continue;
        }

        p_Builder.Append('(');
        p_Builder.Append(stringExpression);
        p_Builder.Append(')');
      }

      if (scope)
      {
        p_Builder.Append(')');
      }
    }

    /// <summary>
    /// A trimmed term counts as atomic when IndexOfIgnoreCase finds no space in it, when it is a
    /// quoted value whose second quote is its last character, or when it starts with "(", has no
    /// other "(", and its first ")" is its last character; "(a b)" counts, "(a) (b)" does not.
    /// </summary>
    private static bool IsAtomicString(string p_String)
    {
      string strValue = p_String.Trim();
      bool isAtomic = strValue.IndexOfIgnoreCase(" ") == -1;

      bool isQuotedValue = strValue.StartsWith("\"") && strValue.IndexOfIgnoreCase("\"", 1) == strValue.Length - 1;
      bool isParenthesisedGroup = strValue.StartsWith("(") && strValue.IndexOfIgnoreCase("(", 1) == -1 && strValue.IndexOfIgnoreCase(")", 1) == strValue.Length - 1;

      if (isQuotedValue || isParenthesisedGroup)
      {
        isAtomic = true;
      }

      return isAtomic;
    }
  }
}
