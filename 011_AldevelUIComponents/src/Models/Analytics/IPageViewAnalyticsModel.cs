/*
 * The page view model comes in two forms: one generic over a PageViewProperties subtype T, and one
 * fixed to PageViewProperties itself.
 */
using Aldevel.UI.Components.ModelProperties.Analytics;

namespace Aldevel.UI.Components.Models.Analytics
{
  public interface IPageViewAnalyticsModel : IPageViewAnalyticsModel<PageViewProperties>
  {
  }

  public interface IPageViewAnalyticsModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : PageViewProperties, new()
  {
  }
}
