/*
 * Provides related query model interfaces, one open over a RelatedQueryProperties subtype and one
 * closed over RelatedQueryProperties, with a covariant T.
 */
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;

namespace Aldevel.UI.Components.Models.SearchInterfaces
{
  public interface IRelatedQueryModel : IRelatedQueryModel<RelatedQueryProperties>
  {
  }

  public interface IRelatedQueryModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : RelatedQueryProperties, new()
  {
  }
}
