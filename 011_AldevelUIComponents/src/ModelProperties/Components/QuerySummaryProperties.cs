/*
 * Maps query summary settings from Sitecore properties prefixed with QuerySummary to search UI
 * options. There are four nullable flags, covering search tips, showing only tips, cancelling the
 * last action and showing a no-results message, plus that message's text.
 */
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Components
{
  public class QuerySummaryProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("QuerySummaryEnableSearchTips")]
    [SearchUiProperty]
    public bool? EnableSearchTips { get; set; }

    [SitecoreProperty("QuerySummaryOnlyDisplaySearchTips")]
    [SearchUiProperty]
    public bool? OnlyDisplaySearchTips { get; set; }

    [SitecoreProperty("QuerySummaryEnableCancelLastAction")]
    [SearchUiProperty]
    public bool? EnableCancelLastAction { get; set; }

    [SitecoreProperty("QuerySummaryEnableNoResultsFoundMessage")]
    [SearchUiProperty]
    public bool? EnableNoResultsFoundMessage { get; set; }

    [SitecoreProperty("QuerySummaryNoResultsFoundMessage")]
    [SearchUiProperty]
    public string NoResultsFoundMessage { get; set; }
  }
}
