/*
 * Checks facet settings and adds localized errors to a caller's error report, one for a bad value
 * count and one for a null or empty field name; both checks run, so a call can add two errors.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.ModelProperties.Facets;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.Facets
{
  public class FacetPropertiesValidator : IComponentModelValidator
  {
    private readonly FacetProperties m_Properties;
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

    public FacetPropertiesValidator(ILocalizedStringFetcher p_LocalizedStringFetcher, FacetProperties p_Properties)
    {
      Precondition.NotNull(() => p_LocalizedStringFetcher);
      Precondition.NotNull(() => p_Properties);

      m_Properties = p_Properties;
      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
    }

    public void AddToReport(IErrorReport p_ErrorReport)
    {
      Precondition.NotNull(() => p_ErrorReport);

      if (HasInvalidNumberOfValues())
      {
        p_ErrorReport.AddError(m_LocalizedStringFetcher["The number of values must be greater than zero."]);
      }

      if (string.IsNullOrEmpty(m_Properties.Field))
      {
        p_ErrorReport.AddError(m_LocalizedStringFetcher["The field name must be set."]);
      }
    }

    private bool HasInvalidNumberOfValues()
    {
      // For a range, the count must be set and positive: null fails because a null comparison is
      // false, and 0 also fails. Otherwise null counts as 0 and only negative counts fail, so 0 or
      // unset passes.
      return m_Properties.IsRange ? !(m_Properties.NumberOfValues > 0) : ((m_Properties.NumberOfValues ?? 0) < 0);
    }
  }
}
