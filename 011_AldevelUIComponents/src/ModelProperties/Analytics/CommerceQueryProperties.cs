using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;

namespace Aldevel.UI.Components.ModelProperties.Analytics
{
  public class CommerceQueryProperties : IModelProperties, IReadableModel, IWritableModel
  {
    /// <summary>
    /// PropertyKey gives this value the search UI key "listing" in place of the property name.
    /// </summary>
    [SitecoreProperty("CommerceQueryListing")]
    [SearchUiProperty(PropertyKey = "listing")]
    public string CommerceQueryListing { get; set; }
  }
}
