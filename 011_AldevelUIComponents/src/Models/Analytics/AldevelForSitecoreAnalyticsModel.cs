/*
 * Declares the Sitecore analytics model as a generic base plus a closed class bound to
 * AldevelForSitecoreAnalyticsProperties. After its properties are set up, the model registers one
 * validator that checks it as a component with a data source.
 */
using Aldevel.UI.Components.ModelProperties.Analytics;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Analytics
{
  /// <summary>
  /// Closed form of AldevelForAnalyticsModel bound to AldevelForSitecoreAnalyticsProperties.
  /// </summary>
  public class AldevelForSitecoreAnalyticsModel : AldevelForAnalyticsModel<AldevelForSitecoreAnalyticsProperties>, IAldevelForSitecoreAnalyticsModel { }

  /// <summary>
  /// A subclass can supply a derived properties type. The new() constraint lets the base create
  /// that type.
  /// </summary>
  public class AldevelForAnalyticsModel<TAldevelForSitecoreAnalyticsProperties> : BaseModelWithProperties<TAldevelForSitecoreAnalyticsProperties>, IAldevelForSitecoreAnalyticsModel<TAldevelForSitecoreAnalyticsProperties> where TAldevelForSitecoreAnalyticsProperties : AldevelForSitecoreAnalyticsProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      // The lambda is a factory, so the validator is built from this model only when the handler
      // runs.
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
