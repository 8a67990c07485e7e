/*
 * Facet model whose CSS class and tooltip both follow the IsDistance property.
 */
using System.Collections.Generic;
using Aldevel.UI.Components.Models.Partials;
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Facets;

namespace Aldevel.UI.Components.Models.Facets
{
  public class FacetModel : FacetModel<FacetProperties>, IFacetModel { }

  public class FacetModel<TFacetProperties> : BaseModelWithProperties<TFacetProperties>, IFacetModel<TFacetProperties> where TFacetProperties : FacetProperties, new()
  {
    public override string CssClass
    {
      get
      {
        // With IsRange set, for example, the base name is "AldevelFacetRange". A distance facet
        // then adds the disabled marker class.
        IList<string> classes = new List<string> { Properties.IsRange ? "AldevelFacetRange" : "AldevelFacet" };

        if (Properties.IsDistance)
        {
          classes.Add("aldevel-distance-disabled");
        }

        return string.Join(" ", classes);
      }
    }

    /// <summary>
    /// A new tooltip is built on each get. It is visible only for distance facets, and its class
    /// pairs with the disabled class from CssClass.
    /// </summary>
    public ITooltipModel Tooltip
    {
      get
      {
        return new TooltipModel
      {
        IsVisible = Properties.IsDistance,
        CssClass = "aldevel-distance-disabled-tooltip",
        Text = "Disabled. Please configure the distance resources component."
      };
      }
    }

    /// <summary>
    /// The properties validator receives Labels and Properties.
    /// </summary>
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new FacetPropertiesValidator(Labels, Properties));
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
