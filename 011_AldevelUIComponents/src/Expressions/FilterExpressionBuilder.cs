/*
 * Accumulates filter conditions as query nodes, taken from Sitecore rules and from per-field value
 * exclusions. BuildExpression joins them into the Advanced part of a FilterScope. The add and
 * exclude methods return this so calls can be chained, and BuildExpression reads the accumulated
 * state without clearing it.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.Expressions;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Rules;
using Aldevel.UI.Core.Rules.QueryNodes;
using Sitecore.Data;
using Sitecore.Rules;

namespace Aldevel.UI.Components.Expressions
{
  /// <inheritdoc />
  public class FilterExpressionBuilder : IFilterExpressionBuilder
  {
    /// <summary>
    /// Maps a field name to the values to exclude for it. Repeated exclusions for the same field
    /// append to one list and so become one exclusion node.
    /// </summary>
    private readonly IDictionary<string, IList<string>> m_ExcludedExpressions;
    private readonly IList<IQueryNode> m_FilterRulesQueryNodes;
    private readonly IRulesHelper m_RulesHelper;
    private readonly IFilterExpressionBuilderHelper m_ExpressionBuilderHelper;

    /// <summary>
    /// Initializes a new instance of the <see cref="FilterExpressionBuilder" /> class.
    /// </summary>
    /// <param name="p_RulesHelper">The rules helper.</param>
    /// <param name="p_ExpressionBuilderHelper">The expression builder helper.</param>
    public FilterExpressionBuilder(IRulesHelper p_RulesHelper, IFilterExpressionBuilderHelper p_ExpressionBuilderHelper)
    {
      Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);
      Precondition.NotNull(p_ExpressionBuilderHelper, () => p_ExpressionBuilderHelper);

      m_RulesHelper = p_RulesHelper;
      m_ExpressionBuilderHelper = p_ExpressionBuilderHelper;
      m_FilterRulesQueryNodes = new List<IQueryNode>();
      m_ExcludedExpressions = new Dictionary<string, IList<string>>();
    }

    /// <inheritdoc />
    public IFilterExpressionBuilder AddFilterRules(IEnumerable<AldevelRule<RuleContext>> p_FilterRules)
    {
      Precondition.NotNull(p_FilterRules, () => p_FilterRules);

      // The rules are materialized once so that the Any check and GetQueryNode do not enumerate
      // the source twice.
      var filterRules = p_FilterRules.ToArray();

      // Each call adds at most one node, built from the whole array including rules without a
      // condition. An empty sequence, or one with no conditions, adds nothing.
      if (filterRules.Any(rule => rule.Condition != null))
      {
        m_FilterRulesQueryNodes.Add(m_RulesHelper.GetQueryNode(filterRules));
      }

      return this;
    }

    /// <inheritdoc />
    public FilterScope BuildExpression()
    {
      return new FilterScope
             {
               Advanced = BuildAdvancedConditionsNode(),
               Constant = null
             };
    }

    /// <inheritdoc />
    public IFilterExpressionBuilder ExcludeBucketTemplate()
    {
      EnsureExcludedFieldIsInDictionnary("_template");
      // Both exclude methods share the _template key. Calling ExcludeBucketTemplate and
      // ExcludeMediaTemplate yields one list holding two short-ID strings, and calling either
      // method twice adds its value twice.
      AddExcludedValueForField("_template", new ID("{ADB6CA4F-03EF-4F47-B9AC-9CE2BA53FF97}").ToShortID().ToString());
      return this;
    }

    /// <inheritdoc />
    public IFilterExpressionBuilder ExcludeMediaTemplate()
    {
      EnsureExcludedFieldIsInDictionnary("_template");
      AddExcludedValueForField("_template", new ID("{FE5DD826-48C6-436D-B87A-7C4210C7413B}").ToShortID().ToString());
      return this;
    }

    private void AddExcludedValueForField(string p_Field, string p_Value)
    {
      // Relies on EnsureExcludedFieldIsInDictionnary having run first; a missing key makes the
      // indexer throw KeyNotFoundException.
      m_ExcludedExpressions[p_Field].Add(p_Value);
    }

    private void EnsureExcludedFieldIsInDictionnary(string p_FieldName)
    {
      if (!m_ExcludedExpressions.ContainsKey(p_FieldName))
      {
        m_ExcludedExpressions.Add(p_FieldName, new List<string>());
      }
    }

    private IQueryNode BuildAdvancedConditionsNode()
    {
      var filters = new List<IQueryNode>();
      filters.AddRange(m_FilterRulesQueryNodes);
      filters.AddRange(m_ExcludedExpressions.Select(excludedExpression => m_ExpressionBuilderHelper.ExcludeFieldValues(excludedExpression.Key, excludedExpression.Value)));

      // Example: with one rules call and both template exclusions, filters holds two nodes, which
      // are then joined. With nothing added, Advanced is null.
      if (!filters.Any())
      {
        return null;
      }

      return m_ExpressionBuilderHelper.JoinNodes(filters);
    }
  }
}
