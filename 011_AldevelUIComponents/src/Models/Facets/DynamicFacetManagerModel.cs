/*
 * Binds the dynamic facet manager to its properties type, gives it a fixed CSS class and registers
 * its validators once properties are set. The non-generic class fixes the properties type, and the
 * generic one accepts a derived properties type.
 */
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public class DynamicFacetManagerModel : DynamicFacetManagerModel<DynamicFacetManagerProperties>, IDynamicFacetManagerModel
  {
  }

  public class DynamicFacetManagerModel<TDynamicFacetManagerProperties> : BaseModelWithProperties<TDynamicFacetManagerProperties>, IDynamicFacetManagerModel<TDynamicFacetManagerProperties> where TDynamicFacetManagerProperties : DynamicFacetManagerProperties, new()
  {
    public override string CssClass { get { return "AldevelDynamicFacetManager"; } }

    protected override void OnPropertiesInitialized()
    {
      // Each lambda builds its validator only when invoked, so Labels and Properties are read at
      // that time rather than now.
      AddOnValidationHandler(() => new DynamicFacetManagerPropertiesValidator(Labels, Properties));
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
