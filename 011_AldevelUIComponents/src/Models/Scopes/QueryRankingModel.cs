using System.Linq;

using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Scopes;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Core.Rules;

using Sitecore.Rules;

namespace Aldevel.UI.Components.Models.Scopes
{
  public class QueryRankingModel : QueryRankingModel<QueryRankingProperties>, IQueryRankingModel
  {
  }

  /// <summary>
  /// Model for a query ranking rendering that can be limited to one tab through the rendering
  /// properties.
  /// </summary>
  public class QueryRankingModel<TQueryRankingProperties> : BaseModelWithProperties<TQueryRankingProperties>, IQueryRankingModel<TQueryRankingProperties>
    where TQueryRankingProperties : class, IQueryRankingProperties, new()
  {
    private const string QUERY_RANKING_VISIBLE_TEXT = "Query Ranking";

    public override void OnRenderingContextInitialization(IRenderingContext p_RenderingContext)
    {
      base.OnRenderingContextInitialization(p_RenderingContext);
      // An empty "ScopeToTab" value leaves the ranking applied without a tab, as HasScopeToTab
      // reports.
      ScopeToTab = p_RenderingContext.RenderingProperties["ScopeToTab"];
    }

    /// <summary>
    /// Gets a value indicating whether this instance has ranking rules.
    /// </summary>
    /// <value><c>true</c> if this instance has ranking rules; otherwise, <c>false</c>.</value>
    public bool HasRanking
    {
      // Only boosting rules count, unlike the query filter, which also counts the folder
      // exclusions.
      get { return Enumerable.Any(Properties.BoostingRules); }
    }

    /// <summary>
    /// Gets a value indicating whether this query ranking has a selected tab.
    /// </summary>
    public bool HasScopeToTab
    {
      get { return !string.IsNullOrEmpty(ScopeToTab); }
    }

    /// <summary>
    /// Gets the case visible text.
    /// </summary>
    public string VisibleText
    {
      get
      {
        var visibleText = QUERY_RANKING_VISIBLE_TEXT;

        if (Enumerable.Any(Properties.BoostingRules))
        {
          // Boosting rule names are joined with " | ", so rules "A" and "B" give "Query Ranking (A
          // | B)".
          visibleText += " (" + string.Join(" | ", Enumerable.Select(Properties.BoostingRules, (AldevelRule<RuleContext> rule) => rule.Name)) + ")";
        }

        return visibleText;
      }
    }

    /// <summary>
    /// Gets the tab to which the query ranking should be added to.
    /// </summary>
    public string ScopeToTab
    {
      get;
      private set;
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
      // Checks the ranking properties with the editor labels after the data source check.
      AddOnValidationHandler(() => new QueryRankingPropertiesValidator(Labels, Properties));
    }
  }
}
