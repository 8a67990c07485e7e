/*
 * An empty model implementing the properties, readable and writable interfaces, with nothing to
 * bind.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;

namespace Aldevel.UI.Components.ModelProperties.Components
{
  public class ErrorReportProperties : IModelProperties, IReadableModel, IWritableModel
  {
  }
}
