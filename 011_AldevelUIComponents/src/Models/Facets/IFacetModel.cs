/*
 * Facet model contract, with the non-generic form fixed to FacetProperties; the covariant generic
 * form adds a tooltip model.
 */
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Components.Models.Partials;

namespace Aldevel.UI.Components.Models.Facets
{
  public interface IFacetModel : IFacetModel<FacetProperties>
  {
  }

  public interface IFacetModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : FacetProperties, new()
  {
    #region Properties

    ITooltipModel Tooltip { get; }

    #endregion Properties
  }
}
