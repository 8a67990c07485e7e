/*
 * The query suggest preview model types its properties as T, which the non-generic interface fixes
 * to QuerySuggestPreviewProperties, and adds raw properties.
 */
using Aldevel.UI.Components.ModelProperties.SearchBoxComponents;

namespace Aldevel.UI.Components.Models.SearchBoxComponents
{
  public interface IQuerySuggestPreviewModel : IQuerySuggestPreviewModel<QuerySuggestPreviewProperties>
  {
  }

  public interface IQuerySuggestPreviewModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : QuerySuggestPreviewProperties, new()
  {
  }
}
