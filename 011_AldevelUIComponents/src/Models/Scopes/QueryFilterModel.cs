using System.Linq;

using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Scopes;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Core.Rules;

using Sitecore.Rules;

namespace Aldevel.UI.Components.Models.Scopes
{
  public class QueryFilterModel : QueryFilterModel<QueryFilterProperties>, IQueryFilterModel
  {
  }

  /// <summary>
  /// Model for a query filter rendering that can be limited to one tab through the rendering
  /// properties.
  /// </summary>
  public class QueryFilterModel<TQueryFilterProperties> : BaseModelWithProperties<TQueryFilterProperties>, IQueryFilterModel<TQueryFilterProperties>
    where TQueryFilterProperties : class, IQueryFilterProperties, new()
  {
    private const string QUERY_FILTER_VISIBLE_TEXT = "Query Filter";

    public override void OnRenderingContextInitialization(IRenderingContext p_RenderingContext)
    {
      base.OnRenderingContextInitialization(p_RenderingContext);
      // A missing or empty "ScopeToTab" value means the filter is not tied to a tab, as
      // HasScopeToTab reports.
      ScopeToTab = p_RenderingContext.RenderingProperties["ScopeToTab"];
    }

    /// <summary>
    /// Gets a value indicating whether this query filter has a special query filter.
    /// </summary>
    /// <value><c>true</c> if this query filter has a filter/<c>false</c> otherwise.</value>
    public bool HasFilter
    {
      // Excluding bucket or media folders counts as a filter even when no filter rules are set.
      get { return Enumerable.Any(Properties.FilterRules) || Properties.ExcludeBucketFolders || Properties.ExcludeMediaFolders; }
    }

    /// <summary>
    /// Gets a value indicating whether this query filter has a selected tab for the query filter.
    /// </summary>
    public bool HasScopeToTab
    {
      get { return !string.IsNullOrEmpty(ScopeToTab); }
    }

    /// <summary>
    /// Gets the visible text to help user identity the query filter.
    /// </summary>
    public string VisibleText
    {
      get
      {
        var visibleText = QUERY_FILTER_VISIBLE_TEXT;

        // With no rules the text stays "Query Filter", so page editors still see a label for the
        // component.
        if (Enumerable.Any(Properties.FilterRules))
        {
          // Rule names are joined with " | ", so rules "A" and "B" give "Query Filter (A | B)".
          visibleText += " (" + string.Join(" | ", Enumerable.Select(Properties.FilterRules, (AldevelRule<RuleContext> rule) => rule.Name)) + ")";
        }

        return visibleText;
      }
    }

    /// <summary>
    /// Gets the tab to which the query filter should be added to.
    /// </summary>
    public string ScopeToTab
      {
      get; 
      private set;
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
      // Runs after the data source check, and validates the filter properties with the editor
      // labels.
      AddOnValidationHandler(() => new QueryFilterPropertiesValidator(Labels, Properties));
    }
  }
}
