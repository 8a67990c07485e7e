/*
 * Matches items whose template is exactly TemplateId, both as a search query node on the _template
 * field and as a normal rule against the context item. TemplateId starts as ID.Null and
 * ValidateCondition reports nothing. An unset template therefore produces a query on ID.Null's
 * ShortID.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Items
{
  using Aldevel.Framework.CNL;
  using Aldevel.UI.Core.ErrorReports;
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Sitecore.Data;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  public class WhenTemplateIsExactlyCondition<TContext> : WhenCondition<TContext>, IAldevelCondition<TContext>
    where TContext : RuleContext
  {
    private readonly IQueryNodeBuilder m_NodeBuilder;

    public ID TemplateId { get; set; }

    public WhenTemplateIsExactlyCondition()
      : this(new QueryNodeBuilder())
    {
    }

    internal WhenTemplateIsExactlyCondition(IQueryNodeBuilder p_QueryNodeBuilder)
    {
      Precondition.NotNull(p_QueryNodeBuilder, () => p_QueryNodeBuilder);

      this.m_NodeBuilder = p_QueryNodeBuilder;
      // Starting from ID.Null rather than null lets GetQueryNode call ToShortID without a null
      // check.
      this.TemplateId = ID.Null;
    }

    public RuleCondition<TContext> GetWrappedCondition()
    {
      return this;
    }

    public void ValidateCondition(IErrorReport p_Report)
    {
      //Nothing specific to validate
    }

    public IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      return this.m_NodeBuilder.BuildFieldNode("_template", QueryNodeOperator.ExactMatch, this.TemplateId.ToShortID().ToString());
    }

    protected override bool Execute(TContext p_RuleContext)
    {
      // Compares only the item's own template ID, so templates it inherits from do not count.
      return p_RuleContext.Item.TemplateID == this.TemplateId;
    }
  }
}
