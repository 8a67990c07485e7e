/*
 * Adds one localized error to the report when the facet slider properties have no field name, and
 * checks nothing else. The fetcher and properties are required non-null at construction, and the
 * report is required non-null on each call.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.Facets
{
  public class FacetSliderPropertiesValidator : IComponentModelValidator
  {
    private readonly FacetSliderProperties m_Properties;
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

    public FacetSliderPropertiesValidator(ILocalizedStringFetcher p_LocalizedStringFetcher, FacetSliderProperties p_Properties)
    {
      Precondition.NotNull(() => p_LocalizedStringFetcher);
      Precondition.NotNull(() => p_Properties);

      m_Properties = p_Properties;
      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
    }

    public void AddToReport(IErrorReport p_ErrorReport)
    {
      Precondition.NotNull(() => p_ErrorReport);

      // Only null or empty is treated as missing, so a whitespace-only name is not reported.
      if (string.IsNullOrEmpty(m_Properties.Field))
      {
        p_ErrorReport.AddError(m_LocalizedStringFetcher["The field name must be set."]);
      }
    }
  }
}
