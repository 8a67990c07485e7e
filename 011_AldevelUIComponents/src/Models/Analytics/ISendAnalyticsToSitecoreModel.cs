/*
 * Because T is covariant, a model over a derived properties type can be used as the generic
 * interface over SendAnalyticsToSitecoreProperties.
 */
using Aldevel.UI.Components.ModelProperties.Analytics;

namespace Aldevel.UI.Components.Models.Analytics
{
  public interface ISendAnalyticsToSitecoreModel : ISendAnalyticsToSitecoreModel<SendAnalyticsToSitecoreProperties>
  {
  }

  public interface ISendAnalyticsToSitecoreModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SendAnalyticsToSitecoreProperties, new()
  {
  }
}
