/*
 * Analytics model contract: the non-generic form fixes the properties to AnalyticsProperties, and
 * the covariant generic form adds flags for showing the title and a deprecated notice.
 */
using Aldevel.UI.Components.ModelProperties.Analytics;

namespace Aldevel.UI.Components.Models.Analytics
{
  public interface IAnalyticsModel : IAnalyticsModel<AnalyticsProperties>
  {
  }

  public interface IAnalyticsModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : AnalyticsProperties, new()
  {
    #region Properties

    bool DisplayTitle { get; }
    bool DisplayDeprecatedNotice { get; }

    #endregion Properties
  }
}
