using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Components.Serialization;

using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.Scopes
{
  /// <summary>
  /// This adds nothing to the generic model apart from fixing its properties type.
  /// </summary>
  public class SitecoreInstanceFilterModel : SitecoreInstanceFilterModel<SitecoreInstanceFilterProperties>, ISitecoreInstanceFilterModel
  {
  }
}
