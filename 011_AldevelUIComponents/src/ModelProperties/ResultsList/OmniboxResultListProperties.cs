/*
 * Holds one setting for an omnibox result list: a header title read from the HeaderTitle Sitecore
 * field and passed to the search UI with no converter or serializer.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

namespace Aldevel.UI.Components.ModelProperties.ResultsList
{
  public class OmniboxResultListProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("HeaderTitle")]
    [SearchUiProperty]
    public string HeaderTitle { get; set; }
  }
}
