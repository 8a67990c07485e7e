/*
 * A model with one optional flag, UseIFrame, read from a same-named field and tagged
 * SearchUiProperty for the search UI output.
 */
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Components
{
  public class SmartSnippetSuggestionsProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("UseIFrame")]
    [SearchUiProperty]
    public bool? UseIFrame { get; set; }
  }
}
