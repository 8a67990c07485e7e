/*
 * Restricts results to the items below ItemId, by building a query node instead of evaluating the
 * condition directly. GetQueryNode joins two field nodes with AND: "_path" must equal the short
 * form of ItemId, and "_id" must not equal it. The second node keeps the parent item itself out of
 * the results even when its own path holds that id. ValidateCondition reports a missing ItemId,
 * and Execute always returns false.
 */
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
  /// Sitecore rule to filter if the given item is in the given path.
  /// </summary>
  public class WhenIsChildOfCondition<TContext> : WhenCondition<TContext>, IAldevelCondition<TContext> where TContext : RuleContext
  {
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly IQueryNodeBuilder m_NodeBuilder;
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

    /// <summary>
    /// Id of the parent item
    /// </summary>
    public ID ItemId { get; set; }

    public WhenIsChildOfCondition()
      : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>())
    {
    }

    internal WhenIsChildOfCondition(IQueryNodeBuilder p_QueryNodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
    {
      Precondition.NotNull(p_QueryNodeBuilder, () => p_QueryNodeBuilder);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

      this.m_NodeBuilder = p_QueryNodeBuilder;
      this.m_LocalizedStringFetcher = p_LocalizedStringFetcher;
    }

    public IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);

      // Example: parent A has child B and grandchild C. Every path that holds A's short id matches
      // here, which takes in B and C and may also take in A.
      var pathNode = this.m_NodeBuilder.BuildFieldNode("_path", QueryNodeOperator.Equal, this.ItemId.ToShortID().ToString());
      // This node excludes A itself, so with the node above only B and C remain.
      var itemNode = this.m_NodeBuilder.BuildFieldNode("_id", QueryNodeOperator.NotEqual, this.ItemId.ToShortID().ToString());
      // Both the path rule and the id rule must hold.
      return this.m_NodeBuilder.BuildAndNode(pathNode, itemNode);
    }

    public RuleCondition<TContext> GetWrappedCondition()
    {
      return this;
    }

    public void ValidateCondition(IErrorReport p_Report)
    {
      this.m_Logger.TraceEntering("ValidateCondition");

      Precondition.NotNull(p_Report, () => p_Report);

      if (this.ItemId == null)
      {
        // Only a null id is reported; GetQueryNode would throw on that same null.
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
      // Under Sitecore's own rule engine, this condition never matches.
      return false;
    }
  }
}
