/*
 * Builds a filter expression from two parts: rule-based clauses and per-field template exclusions.
 * Rule sets are turned into one parenthesized clause per call. Excluded template IDs are grouped
 * by field name until BuildExpression turns each field into one NOT clause and joins everything
 * with spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.UI.Helpers;
using Aldevel.UI.Rules;
using Sitecore.ContentSearch;
using Sitecore.Rules;

namespace Aldevel.UI.Expressions
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class FilterExpressionBuilder : IFilterExpressionBuilder
  {
    private readonly IList<String> m_FullExpression;
    /// <summary>
    /// Maps a field name to the template ID strings excluded for it. Values accumulate across
    /// calls, and duplicates are kept.
    /// </summary>
    private readonly IDictionary<String, IList<String>> m_ExcludedExpressions;
    private readonly IProviderSearchContext m_SearchContext;
    private readonly IRulesHelper m_RulesHelper;

    public FilterExpressionBuilder(IProviderSearchContext p_SearchContext, IRulesHelper p_RulesHelper)
    {
      Precondition.NotNull(p_SearchContext, () => p_SearchContext);
      Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);

      m_SearchContext = p_SearchContext;
      m_RulesHelper = p_RulesHelper;
      m_FullExpression = new List<String>();
      m_ExcludedExpressions = new Dictionary<String, IList<String>>();
    }

    public IFilterExpressionBuilder AddFilterRules(IEnumerable<AldevelRule<RuleContext>> p_FilterRules)
    {
      Precondition.NotNull(p_FilterRules, () => p_FilterRules);

      // An empty rule set, or one that yields an empty expression, adds nothing.
      if (p_FilterRules.Any())
      {
        string expression = m_RulesHelper.GetQueryExpression(p_FilterRules, m_SearchContext);
        if (!String.IsNullOrEmpty(expression))
        {
          // Parentheses keep the combined rules grouped when more clauses are joined after them.
          m_FullExpression.Add(String.Format("({0})", expression));
        }
      }

      return this;
    }

    public IFilterExpressionBuilder ExcludeMediaTemplate(string p_TemplateAldevelFieldName)
    {
      EnsureExcludedFieldIsInDictionnary(p_TemplateAldevelFieldName);
      // The Guid is formatted with "D": hyphenated, without braces.
      AddExcludedValueForField(p_TemplateAldevelFieldName, new Guid("{FE5DD826-48C6-436D-B87A-7C4210C7413B}").ToString("D"));

      return this;
    }

    public IFilterExpressionBuilder ExcludeBucketTemplate(string p_TemplateAldevelFieldName)
    {
      EnsureExcludedFieldIsInDictionnary(p_TemplateAldevelFieldName);
      AddExcludedValueForField(p_TemplateAldevelFieldName, new Guid("{ADB6CA4F-03EF-4F47-B9AC-9CE2BA53FF97}").ToString("D"));

      return this;
    }

    public String BuildExpression()
    {

      // For field f with excluded values a and b this produces NOT f==("a","b"). The clauses are
      // appended into m_FullExpression itself, so calling BuildExpression again appends them a
      // second time.
      m_ExcludedExpressions.Select((entry) => string.Format(@"NOT {0}==(""{1}"")", entry.Key, string.Join(@""",""", entry.Value.ToArray())))
                           .ForEach(m_FullExpression.Add);

      return String.Join(" ", m_FullExpression);
    }

    private void EnsureExcludedFieldIsInDictionnary(string p_FieldName)
    {
      // Creates the value list the first time a field is used, so AddExcludedValueForField can
      // index the dictionary directly.
      if (!m_ExcludedExpressions.ContainsKey(p_FieldName))
      {
        m_ExcludedExpressions.Add(p_FieldName, new List<string>());
      }
    }

    private void AddExcludedValueForField(string p_Field, string p_Value)
    {
      // Appends without a duplicate check. Excluding the same template twice repeats its ID inside
      // the NOT list.
      m_ExcludedExpressions[p_Field].Add(p_Value);
    }
  }
}
