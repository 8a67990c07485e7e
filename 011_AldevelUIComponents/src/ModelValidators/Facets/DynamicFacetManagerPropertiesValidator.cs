/*
 * Validator for dynamic facet manager properties that never adds an error or warning. AddToReport
 * only requires a non-null report, so any properties pass. The constructor still requires a
 * non-null fetcher and non-null properties and keeps both.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.Facets
{
  public class DynamicFacetManagerPropertiesValidator : IComponentModelValidator
  {
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;
    private readonly DynamicFacetManagerProperties m_Properties;

    public DynamicFacetManagerPropertiesValidator(ILocalizedStringFetcher p_LocalizedStringFetcher, DynamicFacetManagerProperties p_Properties)
    {
      Precondition.NotNull(() => p_LocalizedStringFetcher);
      Precondition.NotNull(() => p_Properties);

      m_Properties = p_Properties;
      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
    }

    public void AddToReport(IErrorReport p_ErrorReport)
    {
      Precondition.NotNull(() => p_ErrorReport);
    }
  }
}
