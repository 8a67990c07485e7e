/*
 * Dynamic hierarchical facet model with a constant CSS class.
 */
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public class DynamicHierarchicalFacetModel : DynamicHierarchicalFacetModel<DynamicHierarchicalFacetProperties>, IDynamicHierarchicalFacetModel {}

  public class DynamicHierarchicalFacetModel<TDynamicHierarchicalFacetProperties> : BaseModelWithProperties<TDynamicHierarchicalFacetProperties>, IDynamicHierarchicalFacetModel<TDynamicHierarchicalFacetProperties> where TDynamicHierarchicalFacetProperties : DynamicHierarchicalFacetProperties, new()
  {
    /// <summary>
    /// This class name does not change with range or distance settings, unlike the dynamic and
    /// plain facet models.
    /// </summary>
    public override string CssClass { get { return "AldevelDynamicHierarchicalFacet"; } }

    protected override void OnPropertiesInitialized()
    {
      // Both factories are registered only after properties are initialized, since the first one
      // captures Properties.
      AddOnValidationHandler(() => new DynamicHierarchicalFacetPropertiesValidator(Labels, Properties));
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
