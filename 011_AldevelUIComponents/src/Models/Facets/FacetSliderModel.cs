/*
 * Facet slider model with the constant CSS class "AldevelFacetSlider".
 */
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public class FacetSliderModel : FacetSliderModel<FacetSliderProperties>, IFacetSliderModel { }

  public class FacetSliderModel<TFacetSliderProperties> : BaseModelWithProperties<TFacetSliderProperties>, IFacetSliderModel<TFacetSliderProperties> where TFacetSliderProperties : FacetSliderProperties, new()
  {
    public override string CssClass { get { return "AldevelFacetSlider"; } }

    protected override void OnPropertiesInitialized()
    {
      // Registers its slider-specific properties validator along with the data source validator.
      AddOnValidationHandler(() => new FacetSliderPropertiesValidator(Labels, Properties));
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
