/*
 * Reports an error when the license manager says the Sitecore Analytics reporting feature is not
 * enabled. The parameterless constructor pulls the license manager from the static service
 * fetcher, while the other accepts one directly so a caller can supply its own.
 */
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Components.ModelValidators.Analytics {
  public class SitecoreAnalyticsLicenseValidator : IComponentModelValidator {

    private readonly ILicenseManager m_LicenseManager;

    public SitecoreAnalyticsLicenseValidator() : this(StaticComponentsServiceFetcher.GetService<ILicenseManager>()) { }

    public SitecoreAnalyticsLicenseValidator(ILicenseManager p_LicenseManager) {
      Precondition.NotNull(() => p_LicenseManager);
      m_LicenseManager = p_LicenseManager;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);
      // Nothing is added when the feature is enabled.
      if (!m_LicenseManager.IsFeatureEnabled(LicenseFeature.SitecoreAnalyticsReporting)) {
        p_ErrorReport.AddError("You cannot send analytics data to Sitecore Analytics with your current license. " +
                               "To change your license plan, contact Aldevel.");
      }
    }

  }
}
