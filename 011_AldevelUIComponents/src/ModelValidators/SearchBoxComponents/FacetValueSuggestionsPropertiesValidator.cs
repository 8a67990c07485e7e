/*
 * Adds one localized error to the report when the facet value suggestions properties have no field
 * name, and checks nothing else. The properties and fetcher are required non-null at construction,
 * and the report is required non-null on each call.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.ModelProperties.SearchBoxComponents;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.SearchBoxComponents
{
  public class FacetValueSuggestionsPropertiesValidator : IComponentModelValidator
  {
    private readonly FacetValueSuggestionsProperties m_Properties;
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

    public FacetValueSuggestionsPropertiesValidator(ILocalizedStringFetcher p_LocalizedStringFetcher, FacetValueSuggestionsProperties p_Properties)
    {
      Precondition.NotNull(() => p_Properties);
      Precondition.NotNull(() => p_LocalizedStringFetcher);

      m_Properties = p_Properties;
      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
    }

    public void AddToReport(IErrorReport p_ErrorReport)
    {
      Precondition.NotNull(() => p_ErrorReport);

      // Null and empty names fail, while a name of only whitespace passes this IsNullOrEmpty test.
      if (string.IsNullOrEmpty(m_Properties.Field))
      {
        p_ErrorReport.AddError(m_LocalizedStringFetcher["The field name must be set."]);
      }
    }
  }
}
