namespace Aldevel.UI.Core.Rules.Conditions.Items
{
  using System.Reflection;
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Log;
  using Aldevel.UI.Core.ErrorReports;
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.ServiceLocator;
  using Aldevel.UI.Core.Strings;
  using Sitecore.Data;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  /// <summary>
  /// Sitecore rule to filter if the given item has a certain parent.
  /// </summary>
  public class WhenIsFirstLevelChildOfCondition<TContext> : WhenCondition<TContext>, IAldevelCondition<TContext> where TContext : RuleContext
  {

    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly IQueryNodeBuilder m_NodeBuilder;
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

    /// <summary>
    /// Id of the parent item
    /// </summary>
    public ID ItemId { get; set; }

    /// <summary>
    /// Dependencies come from the static service registrar. The internal constructor takes them
    /// directly.
    /// </summary>
    public WhenIsFirstLevelChildOfCondition()
      : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>())
    {
    }

    internal WhenIsFirstLevelChildOfCondition(IQueryNodeBuilder p_QueryNodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
    {
      Precondition.NotNull(p_QueryNodeBuilder, () => p_QueryNodeBuilder);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

      this.m_NodeBuilder = p_QueryNodeBuilder;
      this.m_LocalizedStringFetcher = p_LocalizedStringFetcher;
    }

    /// <summary>
    /// Only direct children match because "_parent" must equal the given item. Grandchildren and
    /// the item itself are excluded. For parent P with child C and grandchild G, only C matches.
    /// </summary>
    public IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      // The context is required here even though only ItemId is used to build the node.
      Precondition.NotNull(p_Context, () => p_Context);

      //Simple test, making sure the _parent of the child is the condition item.
      return this.m_NodeBuilder.BuildFieldNode("_parent", QueryNodeOperator.ExactMatch, this.ItemId.ToShortID().ToString());
    }

    public RuleCondition<TContext> GetWrappedCondition()
    {
      return this;
    }

    public void ValidateCondition(IErrorReport p_Report)
    {
      this.m_Logger.TraceEntering("ValidateCondition");

      Precondition.NotNull(p_Report, () => p_Report);

      // Only a null ItemId is reported. Without this check GetQueryNode would throw on ToShortID.
      if (this.ItemId == null)
      {
        p_Report.AddError(this.m_LocalizedStringFetcher["You must enter a comparison value."]);
      }

      this.m_Logger.TraceExiting("ValidateCondition");
    }

    /// <summary>
    /// This condition should not be used in this context.
    /// Instead rely on the Query node inside the DevicePresentation's Query property.
    /// </summary>
    /// <param name="p_RuleContext"></param>
    /// <returns></returns>
    protected override bool Execute(TContext p_RuleContext)
    {
      // Always false; this condition only takes effect through its query node.
      return false;
    }
  }
}
