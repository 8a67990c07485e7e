/*
 * Dynamic facet model whose CSS class depends on its properties. It registers a properties
 * validator and a data source validator.
 */
using System.Collections.Generic;
using Aldevel.UI.Components.Models.Partials;
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public class DynamicFacetModel : DynamicFacetModel<DynamicFacetProperties>, IDynamicFacetModel {}

  public class DynamicFacetModel<TDynamicFacetProperties> : BaseModelWithProperties<TDynamicFacetProperties>, IDynamicFacetModel<TDynamicFacetProperties> where TDynamicFacetProperties : DynamicFacetProperties, new()
  {
    public override string CssClass
    {
      get
      {
        // The base class name depends on IsRange: a range facet gets "AldevelDynamicFacetRange"
        // and any other gets "AldevelDynamicFacet".
        IList<string> classes = new List<string> { Properties.IsRange ? "AldevelDynamicFacetRange" : "AldevelDynamicFacet" };

        // A distance facet gets an extra class, e.g. "AldevelDynamicFacetRange
        // aldevel-distance-disabled".
        if (Properties.IsDistance)
        {
          classes.Add("aldevel-distance-disabled");
        }

        // Space-joined, so the result holds either one class name or two. The value is recomputed
        // on each get from the current Properties.
        return string.Join(" ", classes);
      }
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new DynamicFacetPropertiesValidator(Labels, Properties));
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
