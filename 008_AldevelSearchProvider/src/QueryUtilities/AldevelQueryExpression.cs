/*
 * Builds a boolean query string from a tree of string terms and nested expressions, with one
 * operator per node. ToString walks the tree depth-first through ToStringBuilder, which asks a
 * shared helper for the operator text to place before each term. Nested expressions and multi-word
 * strings are wrapped in parentheses where grouping is needed. Null or empty strings and null or
 * empty sub-expressions are dropped when added, so IsEmpty counts only the terms that were kept.
 */
using Aldevel.Framework.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Aldevel.SearchProvider.QueryUtilities
{
  public class AldevelQueryExpression
  {
    private class QueryExpressionHelper
    {
      private readonly Dictionary<AldevelOperatorEnum, string> m_FirstOperatorString;

      private readonly Dictionary<AldevelOperatorEnum, string> m_BetweenOperatorString;

      private static QueryExpressionHelper s_Instance;

      private QueryExpressionHelper()
      {
        // Only Not emits text before the first term, so a Not node with terms a and b renders as
        // "NOT a NOT b", while And joins with a bare space.
        m_FirstOperatorString = new Dictionary<AldevelOperatorEnum, string>
        {
          { AldevelOperatorEnum.Or, String.Empty },
          { AldevelOperatorEnum.Not, "NOT " },
          { AldevelOperatorEnum.And, String.Empty },
        };

        m_BetweenOperatorString = new Dictionary<AldevelOperatorEnum, string>
        {
          { AldevelOperatorEnum.Or, " OR " },
          { AldevelOperatorEnum.Not, " NOT " },
          { AldevelOperatorEnum.And, " " },
        };
      }

      public static QueryExpressionHelper Instance
      {
        get
        {
          if (s_Instance == null)
          {
            s_Instance = new QueryExpressionHelper();
          }

          return s_Instance;
        }
      }

      public void AppendStringOperator(StringBuilder p_Query, AldevelOperatorEnum p_Operator, bool isFirst)
      {
        if (isFirst)
        {
          AppendFirstOperator(p_Query, p_Operator);
        }
        else
        {
          AppendInBetweenOperator(p_Query, p_Operator);
        }
      }

      private void AppendFirstOperator(StringBuilder p_Query, AldevelOperatorEnum p_Operator)
      {
        // The dictionary indexer throws KeyNotFoundException for any operator value missing from
        // these tables.
        p_Query.Append(m_FirstOperatorString[p_Operator]);
      }

      private void AppendInBetweenOperator(StringBuilder p_Query, AldevelOperatorEnum p_Operator)
      {
        p_Query.Append(m_BetweenOperatorString[p_Operator]);
      }
    }

    private readonly AldevelOperatorEnum m_Operator;

    public virtual bool IsEmpty
    {
      get { return (m_Expressions.Count == 0); }
    }

    /// <summary>
    /// Holds strings and AldevelQueryExpression objects in insertion order; ToStringBuilder tells
    /// them apart by type.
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

    public void AddExpression(string p_Expression)
    {
      if (!String.IsNullOrEmpty(p_Expression))
      {
        m_Expressions.Add(p_Expression);
      }
    }

    public void AddExpression(AldevelQueryExpression p_Expression)
    {
      if ((p_Expression != null) && !p_Expression.IsEmpty)
      {
        m_Expressions.Add(p_Expression);
      }
    }

    public override string ToString()
    {
      StringBuilder builder = new StringBuilder();

      // The root starts at depth 0 with no parent, so IsAParenthesisNeeded never wraps it.
      ToStringBuilder(builder, 0, null, true);

      return builder.ToString();
    }

    protected virtual void ToStringBuilder(StringBuilder p_Builder, int p_Depth, AldevelQueryExpression p_Parent, bool p_OnlyExpr)
    {
      bool isParenthesisNeeded = IsAParenthesisNeeded(p_Depth, p_Parent);

      if (isParenthesisNeeded)
      {
        p_Builder.Append('(');                  
      }

      QueryExpressionHelper helper = QueryExpressionHelper.Instance;

      bool isFirst = true;
      foreach (var expression in m_Expressions)
      {
        helper.AppendStringOperator(p_Builder, m_Operator, isFirst);
        isFirst = false;

        AldevelQueryExpression casted = expression as AldevelQueryExpression;

        if (casted != null)
        {
          // Children get depth plus one and this node as parent; the only-expression flag stays
          // true only while every ancestor has at most one term.
          casted.ToStringBuilder(p_Builder, p_Depth + 1, this, IsOnlyOneExpression(p_OnlyExpr));
        }
        else
        {
          string expressionString = expression.ToString();
          // A string term is left bare only if it sits on a chain of single-term nodes or counts
          // as atomic, so an And node with "a b" and "c" yields "(a b) c".
          string formattedExpression = ((!IsOnlyOneExpression(p_OnlyExpr) && !IsAtomicString(expressionString)) ? String.Format("({0})", expressionString) : expressionString);
          p_Builder.Append(formattedExpression);
        }
      }

      if (isParenthesisNeeded)
      {
        p_Builder.Append(')');
      }
    }
      
    private bool IsOnlyOneExpression(bool p_OnlyExpr)
    {
      // Returns true only when the caller still treats this as the only expression and there is at
      // most one term; once false, it stays false for all descendants.
      return p_OnlyExpr && (m_Expressions.Count <= 1);
    }

    private bool IsTheParentUsingSameOperator(AldevelQueryExpression p_Parent)
    {
      // Not never counts as a match, so a Not node nested in a Not node keeps its own parentheses.
      return (p_Parent != null) &&
        ((m_Operator == p_Parent.m_Operator) && ((m_Operator == AldevelOperatorEnum.And) || (m_Operator == AldevelOperatorEnum.Or)));
    }

    private bool IsAParenthesisNeeded(int p_Depth, AldevelQueryExpression p_Parent)
    {
      if (p_Depth > 0)
      {
        // A nested node is wrapped if it has several terms or uses Not, unless its parent shares
        // its And or Or operator, so Or nested in Or flattens to "a OR b OR c".
        if((m_Expressions.Count > 1) || (m_Operator == AldevelOperatorEnum.Not))
        {
          return (!IsTheParentUsingSameOperator(p_Parent)); 
        }
      }

      return false;
    }

    private static bool IsAtomicString(string p_String)
    {
      string myString = p_String.Trim();
      
      bool haveNoSpace = StringUtilities.IndexOfIgnoreCase(myString, " ") == -1;
      // A quoted string counts as atomic only if the first quote after position 0 is the last
      // character, so "\"a b\"" qualifies but "\"a\" \"b\"" does not.
      bool isSurroundedByQuotes = myString.StartsWith("\"") && (StringUtilities.IndexOfIgnoreCase(myString, "\"", 1) == myString.Length - 1);
      // Likewise, "(a b)" counts as atomic, but "(a) (b)" does not, because its first closing
      // parenthesis is not the last character.
      bool isSurroundedByParenthesis = myString.StartsWith("(") && (StringUtilities.IndexOfIgnoreCase(myString, "(", 1) == -1) && (StringUtilities.IndexOfIgnoreCase(myString, ")", 1) == myString.Length - 1);

      if (isSurroundedByQuotes || isSurroundedByParenthesis)
      {
        haveNoSpace = true;
      }

      return haveNoSpace;
    }
  }
}
