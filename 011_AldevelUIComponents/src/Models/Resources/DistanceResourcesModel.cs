/*
 * Binds the distance resources component to its properties type and, once properties are set,
 * registers one validator that checks the component's data source.
 */
using Aldevel.UI.Components.ModelProperties.Resources;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Resources
{
  public class DistanceResourcesModel : DistanceResourcesModel<DistanceResourcesProperties>, IDistanceResourcesModel
  {
  }

  public class DistanceResourcesModel<TDistanceResourcesProperties> : BaseModelWithProperties<TDistanceResourcesProperties>, IDistanceResourcesModel<TDistanceResourcesProperties>
    where TDistanceResourcesProperties : DistanceResourcesProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
