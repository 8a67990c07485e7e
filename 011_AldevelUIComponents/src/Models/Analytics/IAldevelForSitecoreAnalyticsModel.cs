/*
 * Closes the analytics model over AldevelForSitecoreAnalyticsProperties, while the generic form
 * accepts any subclass with a parameterless constructor and is covariant through out T.
 */
using Aldevel.UI.Components.ModelProperties.Analytics;

namespace Aldevel.UI.Components.Models.Analytics
{
  public interface IAldevelForSitecoreAnalyticsModel : IAldevelForSitecoreAnalyticsModel<AldevelForSitecoreAnalyticsProperties>
  {
  }

  public interface IAldevelForSitecoreAnalyticsModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : AldevelForSitecoreAnalyticsProperties, new()
  {
  }
}
