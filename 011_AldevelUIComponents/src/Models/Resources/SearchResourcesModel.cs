/*
 * Binds the search resources component to its properties type and, once properties are set,
 * registers one validator built from the labels and the properties.
 */
using Aldevel.UI.Components.ModelProperties.Resources;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Resources;

namespace Aldevel.UI.Components.Models.Resources
{
  public class SearchResourcesModel : SearchResourcesModel<SearchResourcesProperties>, ISearchResourcesModel
  {
  }

  public class SearchResourcesModel<TSearchResourcesProperties> : BaseModelWithProperties<TSearchResourcesProperties>, ISearchResourcesModel<TSearchResourcesProperties>
    where TSearchResourcesProperties : SearchResourcesProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ResourcesPropertiesValidator(Labels, Properties));
    }

  }
}
