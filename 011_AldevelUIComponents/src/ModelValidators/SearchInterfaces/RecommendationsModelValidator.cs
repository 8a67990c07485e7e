/*
 * Adds a license error for the ML recommendations component only when the license manager reports
 * that feature as configured yet not enabled. The public constructor fetches the license manager
 * from the static service fetcher, while the internal one takes it directly.
 */
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Components.ModelValidators.SearchInterfaces {
  public class RecommendationsModelValidator : IComponentModelValidator {
    private const string INVALID_LICENSE_MESSAGE = "The license does not allow the use of the Aldevel ML Recommendations component.";
    private readonly ILicenseManager m_LicenseManager;

    public RecommendationsModelValidator() : this(StaticComponentsServiceFetcher.GetService<ILicenseManager>()) { }

    internal RecommendationsModelValidator(ILicenseManager p_LicenseManager) {
      Precondition.NotNull(() => p_LicenseManager);
      m_LicenseManager = p_LicenseManager;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);
      // When the feature is not configured at all, nothing is reported, and the short-circuit
      // means IsFeatureEnabled is not queried.
      if (IsFeatureConfigured() && IsFeatureDisabled()) {
        p_ErrorReport.AddError(INVALID_LICENSE_MESSAGE);
      }
    }

    private bool IsFeatureConfigured() {
      return m_LicenseManager.IsFeatureConfigured(LicenseFeature.AldevelMLRecommendations);
    } 
    
    private bool IsFeatureDisabled() {
      return !m_LicenseManager.IsFeatureEnabled(LicenseFeature.AldevelMLRecommendations);
    }

  }
}
