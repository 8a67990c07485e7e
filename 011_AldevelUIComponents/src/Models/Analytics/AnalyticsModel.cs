/*
 * Analytics rendering models, each pairing a generic base with a closed class for its default
 * properties type. Each one registers validator factories once its properties are initialized.
 * AnalyticsModel also reads two display flags from the rendering context, and one of them feeds
 * its deprecation validator. The Sitecore send model registers a license validator alongside the
 * data source check.
 */
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.ModelProperties.Analytics;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Analytics;
using Aldevel.UI.Components.RenderingContext;

namespace Aldevel.UI.Components.Models.Analytics
{
  public class AnalyticsModel : AnalyticsModel<AnalyticsProperties>, IAnalyticsModel { }

  public class AnalyticsModel<TAnalyticsProperties> : BaseModelWithProperties<TAnalyticsProperties>, IAnalyticsModel<TAnalyticsProperties> where TAnalyticsProperties : AnalyticsProperties, new()
  {

    /// <summary>
    /// Runs the base initialization first, then derives the two flags from the rendering's own
    /// properties.
    /// </summary>
    public override void OnRenderingContextInitialization(IRenderingContext p_RenderingContext)
    {
      base.OnRenderingContextInitialization(p_RenderingContext);

      // The flag is false only when the value equals "false" in any case, such as "False" or
      // "FALSE". Any other value, such as "no" or an empty value, leaves it true.
      DisplayTitle = !p_RenderingContext.RenderingProperties["DisplayTitle"].EqualsIgnoreCase("false");
      DisplayDeprecatedNotice = !p_RenderingContext.RenderingProperties["DisplayDeprecatedNotice"].EqualsIgnoreCase("false");
    }

    /// <summary>
    /// Both flags are set only through OnRenderingContextInitialization. Until that runs they keep
    /// the default false.
    /// </summary>
    public bool DisplayTitle { get; private set; }
    public bool DisplayDeprecatedNotice { get; private set; }

    protected override void OnPropertiesInitialized()
    {
      // The lambda reads DisplayDeprecatedNotice when the factory is invoked, not when it is
      // registered. A flag set after this registration still reaches the validator.
      AddOnValidationHandler(() => new DeprecatedAnalyticsValidator(DisplayDeprecatedNotice));
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }

  public class CommerceQueryModel : CommerceQueryModel<CommerceQueryProperties>, ICommerceQueryModel { }

  public class CommerceQueryModel<TCommerceQueryProperties> : BaseModelWithProperties<TCommerceQueryProperties>, ICommerceQueryModel<TCommerceQueryProperties> where TCommerceQueryProperties : CommerceQueryProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }

  public class SendAnalyticsToSitecoreModel : SendAnalyticsToSitecoreModel<SendAnalyticsToSitecoreProperties>, ISendAnalyticsToSitecoreModel { }

  /// <summary>
  /// Same pattern as the other models here. It is the only one that also registers a license
  /// validator, which takes no arguments from the model.
  /// </summary>
  public class SendAnalyticsToSitecoreModel<TSendToSitecoreProperties> : BaseModelWithProperties<TSendToSitecoreProperties>, ISendAnalyticsToSitecoreModel<TSendToSitecoreProperties> where TSendToSitecoreProperties : SendAnalyticsToSitecoreProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
      AddOnValidationHandler(() => new SitecoreAnalyticsLicenseValidator());
    }
  }

  public class PageViewAnalyticsModel : PageViewAnalyticsModel<PageViewProperties>, IPageViewAnalyticsModel { }

  public class PageViewAnalyticsModel<TPageViewProperties> : BaseModelWithProperties<TPageViewProperties>, IPageViewAnalyticsModel<TPageViewProperties> where TPageViewProperties : PageViewProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
