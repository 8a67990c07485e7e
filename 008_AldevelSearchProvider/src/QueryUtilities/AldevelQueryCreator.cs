/*
 * Builds query text for the search service. Single field conditions become scoped strings, wrapped
 * in AldevelQueryExpression objects. Ranking expressions ($qre) and ranking functions ($qrf) are
 * either written as strings or parsed from text into RankingExpression entries on QueryParams. A
 * lazily created private helper maps each QueryType to its operator token and, for Contains,
 * StartsWith and EndsWith, to a wildcard pattern around the value.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Aldevel.SearchProvider.QueryUtilities
{
  public static class AldevelQueryCreator
  {
    private class QueryCreatorHelper
    {
      private readonly Dictionary<QueryType, string> m_TypeAppendDictionary;

      private readonly Dictionary<QueryType, string> m_FormatDictionary;

      private static QueryCreatorHelper s_Instance;

      private QueryCreatorHelper()
      {
        // StartsWith, EndsWith and WildCardMatch share the '*=' token with Contains and differ
        // only by the value pattern; WildCardMatch has no pattern, so its value is used as given.
        m_TypeAppendDictionary = new Dictionary<QueryType, string>
        {
          { QueryType.Equal              , "=" },
          { QueryType.ExactMatch         , "==" },
          { QueryType.Contains           , "*=" },
          { QueryType.StartsWith         , "*=" },
          { QueryType.EndsWith           , "*=" },
          { QueryType.Range              , "=" },
          { QueryType.FuzzyMatch         , "~=" },
          { QueryType.RegexMatch         , "/=" },
          { QueryType.WildCardMatch      , "*=" },
          { QueryType.PhoneticMatch      , "%=" },
          { QueryType.LessThan           , "<" },
          { QueryType.LessThanOrEqual    , "<=" },
          { QueryType.GreaterThan        , ">" },
          { QueryType.GreaterThanOrEqual , ">=" }
        };

        m_FormatDictionary = new Dictionary<QueryType, string>
        {
          { QueryType.Contains   , "*{0}*" },
          { QueryType.StartsWith , "{0}*"},
          { QueryType.EndsWith   , "*{0}"}
        };
      }

      public static QueryCreatorHelper Instance
      {
        get
        {
          if (s_Instance == null)
          {
            s_Instance = new QueryCreatorHelper();
          }

          return s_Instance;
        }
      }    

      public void AppendQueryWithQueryType(StringBuilder p_Query, QueryType p_Type)
      {
        if (m_TypeAppendDictionary.ContainsKey(p_Type))
        {
          p_Query.Append(m_TypeAppendDictionary[p_Type]);
        }
        else
        {
          // Types absent from the table, such as EmptyFieldValue, add no operator, but the query
          // is still built.
          s_Logger.Debug("Unhandled QueryType case: '{0}'.", p_Type);
        }
      }

      public string GetFormattedFieldValue(string p_FieldValue, QueryType p_Type)
      {
        return m_FormatDictionary.ContainsKey(p_Type) ? string.Format(m_FormatDictionary[p_Type], p_FieldValue) : p_FieldValue;
      }
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Matches $qre(expression: X, modifier:'N') where N is made only of digits; X stops before the
    /// first comma, so an expression containing a comma does not match.
    /// </summary>
    private static readonly Regex s_Regex = new Regex(@"\$qre\(expression\:\s*(?<expression>[^,]+?)\s*,\s*modifier\:\s*'(?<modifier>\d+)'\)",
      RegexOptions.Compiled);

    private const string QRE_EXPRESSION_REGEX = @"\$qre\(expression\:\s*(?<expression>[^,]+?)\s*,\s*modifier\:\s*'(?<modifier>\d+)'\)";

    public static AldevelQueryExpression GetExpression(string p_FieldKey, string p_FieldValue, Type p_ValueType, QueryType p_QueryType)
    {
      return GetExpression(p_FieldKey, p_FieldValue, p_ValueType, p_QueryType, AldevelOperatorEnum.And);
    }

    public static AldevelQueryExpression GetExpression(string p_FieldKey, string p_FieldValue, Type p_ValueType, QueryType p_QueryType, AldevelOperatorEnum p_AldevelOperatorEnum)
    {
      AldevelOperatorEnum rightOperator = p_AldevelOperatorEnum;

      // Example: key 'title', an empty value and And yield a Not expression around '(title)',
      // rendered as 'NOT (title)'; Or is left unchanged.
      if ((p_QueryType == QueryType.ExactMatch) && String.IsNullOrEmpty(p_FieldValue))
      {
        // Indexes empty values using =[] and not ==[]
        // Pass the inverse operator of p_AldevelOperatorEnum
        switch (rightOperator)
        {
          case AldevelOperatorEnum.Not:
            rightOperator = AldevelOperatorEnum.And;
            break;
          case AldevelOperatorEnum.And:
            rightOperator = AldevelOperatorEnum.Not;
            break;
          default:
            s_Logger.Debug("Unhandled AldevelOperatorEnum case: '{0}'.", rightOperator);
            break;
        }
      }

      AldevelQueryExpression expression = new AldevelQueryExpression(rightOperator);
      // When GetQuery returns an empty string, because both key and value are empty, it is
      // dropped, and the returned expression is empty.
      expression.AddExpression(GetQuery(p_FieldKey, p_FieldValue, p_ValueType, p_QueryType));

      return expression;
    }

    public static string GetQuery(string p_FieldKey, string p_FieldValue, Type p_ValueType, QueryType p_QueryType)
    {
      // Example: key 'title', value 'foo', string type and Contains give 'title' plus '*=' plus
      // the quoted '*foo*', scoped as (title*="*foo*"). Key 'size', value '5', int type and
      // GreaterThan give (size>5).
      StringBuilder builder = new StringBuilder();

      // Without a key the value is used alone, so 'foo bar' becomes (foo bar).
      if (String.IsNullOrEmpty(p_FieldKey))
      {
        builder.Append(p_FieldValue);
      }
      else
      {
        builder.Append(p_FieldKey);

        // With a key but no value, only the key is scoped, giving (title).
        if (!String.IsNullOrEmpty(p_FieldValue))
        {
          QueryCreatorHelper helper = QueryCreatorHelper.Instance;

          helper.AppendQueryWithQueryType(builder, p_QueryType);
          string formattedValue = helper.GetFormattedFieldValue(p_FieldValue, p_QueryType);

          // EmptyFieldValue keeps just the key and any operator, never the value.
          if (p_QueryType != QueryType.EmptyFieldValue)
          {
            builder.Append(p_ValueType == typeof(string) ? string.Format("\"{0}\"", formattedValue) : formattedValue);
          }
        }
      }

      if (builder.Length > 0)
      {
        return Scope(builder.ToString());
      }

      return string.Empty;
    }

    public static void ParseQREs(QueryParams p_QueryParams, string p_QueryExpressions)
    {
      Precondition.NotNull(p_QueryParams, () => p_QueryParams);
      Precondition.NotNull(p_QueryExpressions, () => p_QueryExpressions);

      foreach (Match match in s_Regex.Matches(p_QueryExpressions))
      {
        int modifier;
        // A modifier too large for int fails to parse, which leaves 0.
        int.TryParse(match.Groups["modifier"].Value, out modifier);

        AldevelQueryExpression qry = new AldevelQueryExpression();
        qry.AddExpression(match.Groups["expression"].Value);

        CreateQRE(p_QueryParams, qry, modifier);
      }
    }

    /// <summary>
    /// Writes the form that ParseQREs reads back, provided the expression has no comma and the
    /// modifier is not negative.
    /// </summary>
    public static string CreateQRE(string p_QueryExpression, int p_Modifier)
    {
      Precondition.NotNull(p_QueryExpression, () => p_QueryExpression);

      return string.Format("$qre(expression:{0}, modifier:'{1}')", p_QueryExpression, p_Modifier);
    }

    public static void CreateQRE(QueryParams p_QueryParams, AldevelQueryExpression p_Qry, int p_Modifier)
    {
      Precondition.NotNull(p_QueryParams, () => p_QueryParams);
      Precondition.NotNull(p_Qry, () => p_Qry);

      RankingExpression qre = new RankingExpression
      {
        Expression = p_Qry.ToString(),
        Modifier = p_Modifier
      };
      p_QueryParams.RankingExpressions.Add(qre);
    }

    public static string CreateQRF(string p_QueryFunction, bool p_NormalizeWeight)
    {
      Precondition.NotNull(p_QueryFunction, () => p_QueryFunction);

      // The flag is written as lower-case true or false.
      return string.Format("$qrf(expression:'{0}', normalizeWeight: {1})", p_QueryFunction, p_NormalizeWeight ? "true" : "false");
    }

    private static string Scope(string p_Query)
    {
      return "(" + p_Query + ")";
    }
  }
}
