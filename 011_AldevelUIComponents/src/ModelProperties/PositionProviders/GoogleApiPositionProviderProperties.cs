/*
 * Carries a single setting, a Google API key read from the GoogleAPIKey Sitecore field and passed
 * to the search UI.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;

namespace Aldevel.UI.Components.ModelProperties.PositionProviders
{
  public class GoogleApiPositionProviderProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("GoogleAPIKey")]
    [SearchUiProperty]
    public string GoogleApiKey { get; set; }
  }
}
