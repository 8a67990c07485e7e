/*
 * Did-you-mean model with a generic base open to derived properties types. Once properties are
 * initialized, it registers a data source validator.
 */
using Aldevel.UI.Components.ModelProperties.Components;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Components
{
  public class DidYouMeanModel : DidYouMeanModel<DidYouMeanProperties>, IDidYouMeanModel { }

  public class DidYouMeanModel<TDidYouMeanProperties> : BaseModelWithProperties<TDidYouMeanProperties>, IDidYouMeanModel<TDidYouMeanProperties> where TDidYouMeanProperties : DidYouMeanProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
