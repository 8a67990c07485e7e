/*
 * Base for wrappers around a single-field condition. Subclasses supply the field name, operator
 * and value, and this class turns them into a field query node only when validation finds no
 * error. Validation first runs the base class checks, then rejects an empty field name, an
 * `Unknown` operator or a null value.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Wrappers
{
  using Aldevel.UI.Core.ErrorReports;
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  public abstract class FieldConditionWrapper<T, TCondition> : ConditionWrapper<T, TCondition> where T : RuleContext where TCondition : RuleCondition<T>
  {
    protected abstract string GetQueryNodeFieldName();

    protected abstract QueryNodeOperator GetQueryNodeOperator();

    protected abstract object GetQueryNodeValue();

    protected FieldConditionWrapper(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, TCondition p_Condition)
        : base(p_NodeBuilder, p_LocalizedStringFetcher, p_Condition)
    {
    }

    /// <summary>
    /// Runs the full validation into a throwaway report first. As a result, the three abstract
    /// getters are called once during validation and again when building the node.
    /// </summary>
    public override IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      IQueryNode node = NodeBuilder.BuildVoidNode();

      if (this.IsConditionValid())
      {
        node = NodeBuilder.BuildFieldNode(this.GetQueryNodeFieldName(), this.GetQueryNodeOperator(), this.GetQueryNodeValue());
      }

      return node;
    }

    public override void ValidateCondition(IErrorReport p_Report)
    {
      // Base class errors also count: through `IsConditionValid`, any of them turns the query node
      // into a void node.
      base.ValidateCondition(p_Report);

      var nodeOperator = this.GetQueryNodeOperator();
      var fieldName = this.GetQueryNodeFieldName();

      // Only null or empty fails here. A whitespace name passes this check.
      if (string.IsNullOrEmpty(fieldName))
      {
        var message = LocalizedStringFetcher["The rule condition field name is invalid."];
        p_Report.AddError(message);
      }

      if (nodeOperator == QueryNodeOperator.Unknown)
      {
        var message = LocalizedStringFetcher["The rule condition operator is invalid."];
        p_Report.AddError(message);
      }

      // Only null fails, so an empty string value is accepted.
      if (this.GetQueryNodeValue() == null)
      {
        var message = LocalizedStringFetcher["The rule condition value is invalid."];
        p_Report.AddError(message);
      }
    }

    /// <summary>
    /// Validation doubles as the gate for building the query node.
    /// </summary>
    private bool IsConditionValid()
    {
      var report = new ErrorReport();
      this.ValidateCondition(report);
      return !report.HasErrors;
    }
  }
}
