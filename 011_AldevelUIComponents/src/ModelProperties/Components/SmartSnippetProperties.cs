/*
 * Maps smart snippet settings from Sitecore to search UI options: a link template, a maximum
 * snippet height, a title field and whether to use an iframe.
 */
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

namespace Aldevel.UI.Components.ModelProperties.Components
{
  public class SmartSnippetProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("HrefTemplate")]
    [SearchUiProperty]
    public string HrefTemplate { get; set; }

    [SitecoreProperty("MaximumSnippetHeight")]
    [SearchUiProperty]
    public int? MaximumSnippetHeight { get; set; }

    /// <summary>
    /// Unlike the other properties, TitleField is written through FieldNameSerializer with the
    /// fieldTranslator prebind rather than as a plain value.
    /// </summary>
    [SitecoreProperty("TitleField")]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(FieldNameSerializer))]
    public string TitleField { get; set; }

    [SitecoreProperty("UseIFrame")]
    [SearchUiProperty]
    public bool? UseIFrame { get; set; }
  }
}
