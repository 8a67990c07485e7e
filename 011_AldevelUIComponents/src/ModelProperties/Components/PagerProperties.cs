/*
 * Maps three pager settings, one boolean and two integers, from Sitecore properties of the same
 * names to search UI options; each is nullable so it may be left unset.
 */
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Components
{
  public class PagerProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("EnableNavigationButton")]
    [SearchUiProperty]
    public bool? EnableNavigationButton { get; set; }

    [SitecoreProperty("NumberOfPages")]
    [SearchUiProperty]
    public int? NumberOfPages { get; set; }

    [SitecoreProperty("MaximumNumberOfResultsFromIndex")]
    [SearchUiProperty]
    public int? MaximumNumberOfResultsFromIndex { get; set; }
  }
}
