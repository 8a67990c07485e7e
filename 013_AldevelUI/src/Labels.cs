using System;
using Aldevel.Framework.CNL;

namespace Aldevel.UI
{
  /// <summary>
  /// Wrapper for the localized string fetcher.
  /// </summary>
  [System.Obsolete( "Use the interface ILocalizedStringFetcher interface to fetch localized strings instead. The localized string keys are located in the LocalizedStringKeys class. Use the LocalizedStringFetcherFactory class to get the default fetcher instance." )]
  public class Labels
  {
    /// <summary>
    /// Every property reads through this fetcher on each access. Nothing is cached here, so the
    /// text follows whatever language the fetcher resolves at call time.
    /// </summary>
    private readonly ILocalizedStringFetcher m_Fetcher;

    #region Common properties

    /// <summary>
    /// Gets the errors.
    /// </summary>
    /// <value>The errors.</value>
    public string Errors
    {
      // Keys are the English texts themselves and are matched exactly as written, punctuation
      // included. Editing a key string changes which translation entry is looked up.
      get { return m_Fetcher[ "Errors" ]; }
    }

    /// <summary>
    /// Gets the warnings.
    /// </summary>
    /// <value>The warnings.</value>
    public string Warnings
    {
      get { return m_Fetcher[ "Warnings" ]; }
    }

    #endregion

    #region Sort Validation

    /// <summary>
    /// Gets 'The sort order must be set.'
    /// </summary>
    /// <value>The sort order must be set.</value>
    public string SortOrderMustBeSet
    {
      get { return m_Fetcher[ "The sort order must be set." ]; }
    }

    /// <summary>
    /// Gets 'The number of values must be greater than zero.'
    /// </summary>
    /// <value>The number of values must be greater than zero.</value>
    public string NumberOfValuesMustBeGreaterThanZero
    {
      get { return m_Fetcher[ "The number of values must be greater than zero." ]; }
    }

    /// <summary>
    /// Gets 'The field name must be set.'
    /// </summary>
    /// <value>The field name must be set.</value>
    public string FieldNameMustBeSet
    {
      get { return m_Fetcher[ "The field name must be set." ]; }
    }

    #endregion

    #region Query Rule Validation

    /// <summary>
    /// Gets 'The rule must have a condition.'
    /// </summary>
    /// <value>The rule must have a condition.</value>
    public string RuleMustHaveACondition
    {
      get { return m_Fetcher[ "The rule must have a condition." ]; }
    }

    /// <summary>
    /// Gets 'The rule condition is not supported'
    /// </summary>
    /// <value>The rule condition is not supported</value>
    public string RuleConditionIsNotSupported
    {
      // Unlike most keys here, this one has no closing period, and the lookup needs it exactly as
      // written.
      get { return m_Fetcher[ "The rule condition is not supported" ]; }
    }

    /// <summary>
    /// Gets 'The rule must contains a boost action.'
    /// </summary>
    /// <value>The rule must contains a boost action.</value>
    public string RuleMustContainsBoostAction
    {
      get { return m_Fetcher[ "The rule must contains a boost action." ]; }
    }

    /// <summary>
    /// Gets 'The rule has more than one boost action.'
    /// </summary>
    /// <value>The rule has more than one boost action.</value>
    public string RuleHasMoreThanOneBoostAction
    {
      get { return m_Fetcher[ "The rule has more than one boost action." ]; }
    }

    /// <summary>
    /// Gets 'The rule contains unsupported actions.'
    /// </summary>
    /// <value>The rule contains unsupported actions.</value>
    public string RuleContainsUnsupportedActions
    {
      get { return m_Fetcher[ "The rule contains unsupported actions." ]; }
    }

    #endregion

    #region Infinite Scrolling Validation

    /// <summary>
    /// Gets 'The infinite scroll page size must be greater than zero.'
    /// </summary>
    /// <value>The infinite scroll page size must be greater than zero.</value>
    public string InfiniteScrollPageSizeGreaterThanZero
    {
      get { return m_Fetcher[ "The infinite scroll page size must be greater than zero." ]; }
    }

    #endregion

    #region ResultListDisplayGroup

    /// <summary>
    /// Gets 'The height of the result list must be greater than zero.'
    /// </summary>
    /// <value>The height of the result list must be greater than zero.</value>
    public string ResultListHeightGreaterThanZero
    {
      get { return m_Fetcher[ "The height of the result list must be greater than zero." ]; }
    }

    #endregion

    #region SelectToolPane

    /// <summary>
    /// Gets 'Select Template'.
    /// </summary>
    /// <value>Select Template.</value>
    public string SelectTemplate
    {
      get { return m_Fetcher[ "Select Template" ]; }
    }

    /// <summary>
    /// Gets 'Select Field'.
    /// </summary>
    /// <value>Select Field.</value>
    public string SelectField
    {
      get { return m_Fetcher[ "Select Field" ]; }
    }

    /// <summary>
    /// Gets 'Computed Fields'.
    /// </summary>
    /// <value>Computed Fields.</value>
    public string ComputedFields
    {
      get { return m_Fetcher[ "Computed Fields" ]; }
    }

    /// <summary>
    /// Gets 'Configured Fields'.
    /// </summary>
    /// <value>Configured Fields.</value>
    public string ConfiguredFields
    {
      get { return m_Fetcher[ "Configured Fields" ]; }
    }

    /// <summary>
    /// Gets 'Rule'
    /// </summary>
    /// <value>Rule</value>
    public string Rule
    {
      get { return m_Fetcher[ "Rule" ]; }
    }

    #endregion

    /// <summary>
    /// This uses the single shared default fetcher, so all Labels built this way read through the
    /// same instance.
    /// </summary>
    public Labels()
      : this( LocalizedStringFetcherFactory.GetDefault() )
    {
    }

    public Labels( ILocalizedStringFetcher p_LocalizedStringFetcher )
    {
      // The fetcher is checked once here; the getters use m_Fetcher without further checks.
      Precondition.NotNull( p_LocalizedStringFetcher, () => p_LocalizedStringFetcher );

      m_Fetcher = p_LocalizedStringFetcher;
    }
  }
}
