/*
 * Turns a field key, value, value type and match kind into query clause strings, and reads and
 * writes ranking snippets ($qre) and ranking function snippets ($qrf). GetExpression wraps the
 * single clause from GetQuery in an expression that carries the chosen operator. ParseQREs finds
 * each $qre snippet in a text and adds it to the query parameters as a RankingExpression. This is
 * the same path CreateQRE takes for an expression that is already built.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.LinqBase.QueryUtilities
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class AldevelQueryCreator
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The pattern is a compile-time constant, so declaring it after this field still gives the
    /// regex its pattern.
    /// </summary>
    private static readonly Regex s_Regex = new Regex(QRE_EXPRESSION_REGEX, RegexOptions.Compiled);
    /// <summary>
    /// Captures the expression up to the first comma and the modifier as digits only. An expression
    /// containing a comma, or a negative modifier, does not match.
    /// </summary>
    private const string QRE_EXPRESSION_REGEX = @"\$qre\(expression\:\s*(?<expression>[^,]+?)\s*,\s*modifier\:\s*'(?<modifier>\d+)'\)";

    public static AldevelQueryExpression GetExpression(string p_FieldKey, string p_FieldValue, Type p_ValueType, QueryType p_QueryType)
    {
      return GetExpression(p_FieldKey, p_FieldValue, p_ValueType, p_QueryType, AldevelOperatorEnum.And);
    }

    public static AldevelQueryExpression GetExpression(string p_FieldKey, string p_FieldValue, Type p_ValueType, QueryType p_QueryType, AldevelOperatorEnum p_AldevelOperatorEnum)
    {
      AldevelOperatorEnum eOperator = p_AldevelOperatorEnum;

      // we invert the operator if a exact match is used and we want empty string
      if (p_QueryType == QueryType.ExactMatch && string.IsNullOrEmpty(p_FieldValue))
        switch (eOperator)
        {
          case AldevelOperatorEnum.Not:
            eOperator = AldevelOperatorEnum.And;
            break;
          case AldevelOperatorEnum.And:
            eOperator = AldevelOperatorEnum.Not;
            break;
          // For Or and any other operator, only a debug message is logged and the operator stays
          // unchanged.
          default:
            s_Logger.Debug("Unhandled AldevelOperatorEnum case: '{0}'.", eOperator);
            break;
        }

      // Example: key "title", an empty value, ExactMatch and And give operator Not and clause
      // (title), which renders as NOT (title).
      AldevelQueryExpression queryExpression = new AldevelQueryExpression(eOperator);
      queryExpression.AddExpression(GetQuery(p_FieldKey, p_FieldValue, p_ValueType, p_QueryType));

      return queryExpression;
    }

    public static string GetQuery(string p_FieldKey, string p_FieldValue, Type p_ValueType, QueryType p_QueryType)
    {
      StringBuilder queryExpression = new StringBuilder();

      // Without a key, the value goes in raw and unquoted. With neither a key nor a value, the
      // result is string.Empty, which AddExpression ignores.
      if (string.IsNullOrEmpty(p_FieldKey))
      {
        queryExpression.Append(p_FieldValue);
      }
      else
      {
        queryExpression.Append(p_FieldKey);

        string fieldValueToUse = p_FieldValue;
        // An empty value skips the operator, so the clause is just the key, for example (title).
        if (!string.IsNullOrEmpty(fieldValueToUse))
        {
          switch (p_QueryType)
          {
            case QueryType.Equal:
              queryExpression.Append("=");

              break;

            case QueryType.ExactMatch:
              queryExpression.Append("==");

              break;

            // Contains, StartsWith and EndsWith all use *= and differ only in where the * goes:
            // foo becomes *foo*, foo* or *foo.
            case QueryType.Contains:
              queryExpression.Append("*=");

              fieldValueToUse = string.Format("*{0}*", fieldValueToUse);

              break;

            case QueryType.StartsWith:
              queryExpression.Append("*=");

              fieldValueToUse = string.Format("{0}*", fieldValueToUse);

              break;

            case QueryType.EndsWith:
              queryExpression.Append("*=");

              fieldValueToUse = string.Format("*{0}", fieldValueToUse);

              break;

            case QueryType.Range:
              queryExpression.Append("=");

              break;

            case QueryType.FuzzyMatch:
              queryExpression.Append("~=");

              break;

            case QueryType.RegexMatch:
              queryExpression.Append("/=");

              break;

            case QueryType.WildCardMatch:
              queryExpression.Append("*=");

              break;

            case QueryType.PhoneticMatch:
              queryExpression.Append("%=");

              break;

            case QueryType.LessThan:
              queryExpression.Append("<");

              break;

            case QueryType.LessThanOrEqual:
              queryExpression.Append("<=");

              break;

            case QueryType.GreaterThan:
              queryExpression.Append(">");

              break;

            case QueryType.GreaterThanOrEqual:
              queryExpression.Append(">=");

              break;

            // EmptyFieldValue has no case and lands here; the check below then drops its value.
            default:
              s_Logger.Debug("Unhandled QueryType case: '{0}'.", p_QueryType);
              break;
          }
        }

        // Only values typed as string are quoted. Key title, value foo, Contains and
        // typeof(string) give (title*="*foo*"), while price, 5 and GreaterThan with an int give
        // (price>5).
        if (p_QueryType != QueryType.EmptyFieldValue && !string.IsNullOrEmpty(fieldValueToUse))
        {
          queryExpression.Append(p_ValueType == typeof(string) ? string.Format(@"""{0}""", fieldValueToUse) : fieldValueToUse);
        }
      }

      if (queryExpression.Length <= 0)
      {
        return string.Empty;
      }

      return Scope(queryExpression.ToString());
    }

    private static string Scope(string p_Query)
    {
      return "(" + p_Query + ")";
    }

    public static void ParseQREs(QueryParams p_QueryParams, string p_QueryExpressions)
    {
      Precondition.NotNull(p_QueryParams, () => p_QueryParams);
      Precondition.NotNull(p_QueryExpressions, () => p_QueryExpressions);

      foreach (Match match in s_Regex.Matches(p_QueryExpressions))
      {
        int modifier;
        // A modifier too large for int fails TryParse and leaves 0.
        int.TryParse(match.Groups["modifier"].Value, out modifier);

        // A single-string expression renders back unchanged, so the ranking holds the captured
        // text as it is.
        AldevelQueryExpression tempQuery = new AldevelQueryExpression();
        tempQuery.AddExpression(match.Groups["expression"].Value);

        CreateQRE(p_QueryParams, tempQuery, modifier);
      }
    }

    public static string CreateQRE(string p_QueryExpression, int p_Modifier)
    {
      Precondition.NotNull(p_QueryExpression, () => p_QueryExpression);

      // Writes the shape s_Regex reads, for example $qre(expression:a, modifier:'3'). ParseQREs
      // can read it back only if the expression has no comma and the modifier is not negative.
      return string.Format("$qre(expression:{0}, modifier:'{1}')", p_QueryExpression, p_Modifier);
    }

    public static void CreateQRE(QueryParams p_QueryParams, AldevelQueryExpression p_Qry,  int p_Modifier)
    {
      Precondition.NotNull(p_QueryParams, () => p_QueryParams);
      Precondition.NotNull(p_Qry, () => p_Qry);

      // The expression is rendered to text now, so later changes to p_Qry do not reach the
      // ranking.
      RankingExpression ranking = new RankingExpression()
      {
        Expression = p_Qry.ToString(),
        Modifier = p_Modifier
      };

      p_QueryParams.RankingExpressions.Add(ranking);
    }

    public static string CreateQRF(string p_QueryFunction, bool p_NormalizeWeight)
    {
      Precondition.NotNull(p_QueryFunction, () => p_QueryFunction);

      // The flag is written as lower-case true or false.
      return string.Format("$qrf(expression:'{0}', normalizeWeight: {1})", p_QueryFunction, p_NormalizeWeight ? "true" : "false");
    }
  }
}
