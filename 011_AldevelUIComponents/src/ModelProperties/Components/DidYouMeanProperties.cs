/*
 * Passes the DidYouMeanEnableAutoCorrection Sitecore property to the search UI, nullable so an
 * unset value stays distinct from false.
 */
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Components
{
  public class DidYouMeanProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("DidYouMeanEnableAutoCorrection")]
    [SearchUiProperty]
    public bool? EnableAutoCorrection { get; set; }
  }
}
