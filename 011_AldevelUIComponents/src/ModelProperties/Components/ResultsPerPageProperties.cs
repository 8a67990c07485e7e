/*
 * Maps the results-per-page settings from Sitecore to the search UI: the initially chosen page
 * size as a nullable integer and the list of sizes offered.
 */
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using System.Collections.Generic;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Components
{
  public class ResultsPerPageProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("ResultsPerPageInitialChoice")]
    [SearchUiProperty]
    public int? InitialChoice { get; set; }

    [SitecoreProperty("ResultsPerPageChoicesDisplayed")]
    [SearchUiProperty]
    public IEnumerable<int> ChoicesDisplayed { get; set; }
  }
}
