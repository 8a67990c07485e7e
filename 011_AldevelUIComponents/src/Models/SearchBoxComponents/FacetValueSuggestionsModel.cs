/*
 * Binds the facet value suggestions component to its properties type and gives it a fixed CSS
 * class. Once properties are set, it registers a data-source validator and a validator for its own
 * properties.
 */
using Aldevel.UI.Components.ModelProperties.SearchBoxComponents;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.SearchBoxComponents;

namespace Aldevel.UI.Components.Models.SearchBoxComponents
{
  public class FacetValueSuggestionsModel : FacetValueSuggestionsModel<FacetValueSuggestionsProperties>, IFacetValueSuggestionsModel
  {
  }

  public class FacetValueSuggestionsModel<TFacetValueSuggestionsProperties> : BaseModelWithProperties<TFacetValueSuggestionsProperties>, IFacetValueSuggestionsModel<TFacetValueSuggestionsProperties>
    where TFacetValueSuggestionsProperties : FacetValueSuggestionsProperties, new()
  {
    public override string CssClass
    {
      get { return "AldevelFacetValueSuggestions"; }
    }

    protected override void OnPropertiesInitialized()
    {
      // The data-source check is registered before the properties check built from the labels and
      // the properties.
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
      AddOnValidationHandler(() => new FacetValueSuggestionsPropertiesValidator(Labels, Properties));
    }
  }
}
