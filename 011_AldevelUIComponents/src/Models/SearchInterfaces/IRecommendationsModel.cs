/*
 * Recommendations model contract, fixed to RecommendationsProperties in the non-generic form; the
 * covariant generic form adds a flag telling whether a header is present.
 */
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;

namespace Aldevel.UI.Components.Models.SearchInterfaces
{
  public interface IRecommendationsModel : IRecommendationsModel<RecommendationsProperties>
  {
  }

  public interface IRecommendationsModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : RecommendationsProperties, new()
  {
    #region Properties

    bool HasHeader { get; }

    #endregion Properties
  }
}
