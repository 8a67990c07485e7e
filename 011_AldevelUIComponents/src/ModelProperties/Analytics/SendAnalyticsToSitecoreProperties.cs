/*
 * Carries the analytics endpoint URI from the SitecoreAnalyticsEndpointUri property to the search
 * UI as a prefixed option.
 */
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Analytics
{
  public class SendAnalyticsToSitecoreProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("SitecoreAnalyticsEndpointUri")]
    [SearchUiProperty(Prefix = true)]
    public string AnalyticsEndpointUri { get; set; }
  }
}
