/*
 * Binds the Google API position provider to its properties type and, once properties are set,
 * registers one validator that checks the component's data source. The non-generic class fixes the
 * properties type.
 */
using Aldevel.UI.Components.ModelProperties.PositionProviders;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.PositionProviders
{
  public class GoogleApiPositionProviderModel : GoogleApiPositionProviderModel<GoogleApiPositionProviderProperties>, IGoogleApiPositionProviderModel
  {
  }

  public class GoogleApiPositionProviderModel<TProperties> : BaseModelWithProperties<TProperties>, IGoogleApiPositionProviderModel<TProperties>
    where TProperties : GoogleApiPositionProviderProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
