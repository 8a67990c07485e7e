/*
 * Adds a deprecation warning to an error report, but only when the flag given at construction is
 * true; the flag is fixed for the validator's lifetime.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Components.ModelValidators.Analytics {
  public class DeprecatedAnalyticsValidator : IComponentModelValidator {

    private readonly bool m_AddNotice;

    public DeprecatedAnalyticsValidator(bool p_AddNotice) {
      Precondition.NotNull(() => p_AddNotice);
      m_AddNotice = p_AddNotice;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);
      if (m_AddNotice) {
        p_ErrorReport.AddWarning("The Aldevel Analytics component is deprecated, use the Aldevel For Sitecore Analytics component instead.");
      }
    }

  }
}
