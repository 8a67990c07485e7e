/*
 * Restricts results to the single item whose id is ItemId, by building a query node rather than by
 * being evaluated directly. GetQueryNode returns an exact match on the "_id" field against the
 * short form of ItemId. ValidateCondition reports a missing ItemId as a localized error. The
 * parameterless constructor resolves the node builder and string fetcher from the static service
 * registry.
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
  /// A condition to filter if an item has the designed id.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class SpecificItemCondition<T> : WhenCondition<T>, IAldevelCondition<T> where T : RuleContext
  {
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly IQueryNodeBuilder m_NodeBuilder;
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

    public ID ItemId { get; set; }

    public SpecificItemCondition() : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>())
    {      
    }

    internal SpecificItemCondition(IQueryNodeBuilder p_QueryNodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher)
    {
      Precondition.NotNull(p_QueryNodeBuilder, () => p_QueryNodeBuilder);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

      this.m_NodeBuilder = p_QueryNodeBuilder;
      this.m_LocalizedStringFetcher = p_LocalizedStringFetcher;
    }

    public IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      // ToShortID gives the compact form of the id. A null ItemId, which ValidateCondition
      // reports, would throw a NullReferenceException here.
      return this.m_NodeBuilder.BuildFieldNode("_id", QueryNodeOperator.ExactMatch, this.ItemId.ToShortID().ToString());
    }

    public RuleCondition<T> GetWrappedCondition()
    {
      // The condition is its own wrapped rule condition.
      return this;
    }

    public void ValidateCondition(IErrorReport p_Report)
    {
      this.m_Logger.TraceEntering("ValidateCondition");

      Precondition.NotNull(p_Report, () => p_Report);

      if (this.ItemId == null)
      {
        // Only a null id counts as missing, so any id that is set passes validation.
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
    protected override bool Execute(T p_RuleContext)
    {
      // Under Sitecore's own rule engine, this condition never matches.
      return false;
    }
  }
}
