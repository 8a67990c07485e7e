/*
 * Results-per-page model in generic and closed form. Once properties are initialized, it registers
 * a single factory that builds a data source validator over this model.
 */
using Aldevel.UI.Components.ModelProperties.Components;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Components
{
  public class ResultsPerPageModel : ResultsPerPageModel<ResultsPerPageProperties>, IResultsPerPageModel { }

  public class ResultsPerPageModel<TResultsPerPageProperties> : BaseModelWithProperties<TResultsPerPageProperties>, IResultsPerPageModel<TResultsPerPageProperties> where TResultsPerPageProperties : ResultsPerPageProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
