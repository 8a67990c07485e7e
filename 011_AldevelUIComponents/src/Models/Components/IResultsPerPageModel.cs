/*
 * For the results-per-page model, the new() constraint lets code create T, and out T lets a model
 * over derived properties be passed covariantly.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public interface IResultsPerPageModel : IResultsPerPageModel<ResultsPerPageProperties>
  {
  }

  public interface IResultsPerPageModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ResultsPerPageProperties, new()
  {
  }
}
