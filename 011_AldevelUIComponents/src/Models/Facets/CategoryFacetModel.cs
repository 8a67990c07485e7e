/*
 * Category facet model with a fixed CSS class. It registers a properties validator and a data
 * source validator once its properties exist.
 */
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public class CategoryFacetModel : CategoryFacetModel<CategoryFacetProperties>, ICategoryFacetModel { }

  public class CategoryFacetModel<TCategoryFacetProperties> : BaseModelWithProperties<TCategoryFacetProperties>, ICategoryFacetModel<TCategoryFacetProperties> where TCategoryFacetProperties : CategoryFacetProperties, new()
  {
    public override string CssClass { get { return "AldevelCategoryFacet"; } }

    protected override void OnPropertiesInitialized()
    {
      // Labels and Properties are read when the factory runs, so both must be available by then.
      AddOnValidationHandler(() => new CategoryFacetPropertiesValidator(Labels, Properties));
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
