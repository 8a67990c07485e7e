/*
 * Holds one name/value dictionary read from the AldevelUsageAnalyticsCustomMetadata Sitecore
 * property through NameValuePropertyConverter. It is handed to the search UI as a prefixed option,
 * serialized to JSON by StringDictionaryAsJsonSerializer.
 */
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;
using Aldevel.UI.Components.SitecoreProperties;
using System.Collections.Generic;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;

namespace Aldevel.UI.Components.ModelProperties.Analytics
{
  public class AldevelForSitecoreAnalyticsProperties : IModelProperties, IReadableModel, IWritableModel

  {
    [SitecoreProperty("AldevelUsageAnalyticsCustomMetadata",
      PropertyConverter = typeof(NameValuePropertyConverter))]
    [SearchUiProperty(Prefix = true, PropertySerializer = typeof(StringDictionaryAsJsonSerializer))]
    public IDictionary<string, string> AnalyticsCustomMetadata { get; set; }
  }
}
