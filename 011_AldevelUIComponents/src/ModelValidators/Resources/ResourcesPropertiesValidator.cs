/*
 * Validates the CDN version in the search resource properties. An error is added only when local
 * files are off, a CDN version is set, and that version fails the pattern. The message text goes
 * through the localized string fetcher.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.ModelProperties.Resources;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;
using System.Text.RegularExpressions;

namespace Aldevel.UI.Components.ModelValidators.Resources {
  public class ResourcesPropertiesValidator : IComponentModelValidator {
    /// <summary>
    /// The pattern is one digit, a dot, then one or more digits: "2.1" and "2.10" match, while "2",
    /// "2.1.0" and "10.1" do not.
    /// </summary>
    private static readonly Regex s_CdnVersionRegex = new Regex(@"^\d\.\d+$", RegexOptions.Compiled);
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;
    private readonly SearchResourcesProperties m_SearchResourcesProperties;

    public ResourcesPropertiesValidator(ILocalizedStringFetcher p_LocalizedStringFetcher,
                                        SearchResourcesProperties      p_SearchResourcesProperties) {
      Precondition.NotNull(() => p_LocalizedStringFetcher);
      Precondition.NotNull(() => p_SearchResourcesProperties);

      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
      m_SearchResourcesProperties = p_SearchResourcesProperties;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      // The && short-circuits, so the regex never sees a null or empty version.
      if (IsUsingCdnVersion() && CdnVersionIsInvalid()) {
        p_ErrorReport.AddError(m_LocalizedStringFetcher["The CDN version format is invalid. It should match the following version pattern: \"MAJOR.MINOR\"."]);
      }
    }

    private bool IsUsingCdnVersion() {
      return !m_SearchResourcesProperties.UseLocalFiles && 
             !string.IsNullOrEmpty(m_SearchResourcesProperties.CdnVersion);
    }

    private bool CdnVersionIsInvalid() {
      return !s_CdnVersionRegex.IsMatch(m_SearchResourcesProperties.CdnVersion);
    }
  }
}
