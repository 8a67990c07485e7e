/*
 * Holds three switches that limit results to the Sitecore context database, the current language
 * and the latest version. Each is read from the Sitecore field of the same name and sent to the
 * search UI with a prefix. As plain bool values they stay false if never assigned, unlike the
 * nullable flags in the other property classes.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

namespace Aldevel.UI.Components.ModelProperties.Scopes
{
  public class SitecoreInstanceFilterProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("FilterOnSitecoreContextDatabase")]
    [SearchUiProperty(Prefix = true)]
    public bool FilterOnSitecoreContextDatabase { get; set; }

    [SitecoreProperty("FilterOnCurrentLanguage")]
    [SearchUiProperty(Prefix = true)]
    public bool FilterOnCurrentLanguage { get; set; }

    [SitecoreProperty("FilterOnLatestVersion")]
    [SearchUiProperty(Prefix = true)]
    public bool FilterOnLatestVersion { get; set; }
  }
}
