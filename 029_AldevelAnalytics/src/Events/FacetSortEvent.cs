/*
 * A facet event that also exposes the sort criterion chosen for a facet, read from custom metadata
 * under the facetSortBy key through the base lookup helper.
 */
namespace Aldevel.Analytics.Events
{
  public class FacetSortEvent : FacetEvent
  {
    #region Constants and Fields

    public const string FACET_SORT_BY_CRITERIA_KEY = "facetSortBy";

    #endregion

    #region Properties

    public string SortByCriteria
    {
      get { return TryGetCustomMetadata(FACET_SORT_BY_CRITERIA_KEY); }
    }

    #endregion

    #region Constructors

    public FacetSortEvent(AnalyticsEvent p_AnalyticsEvent, AnalyticsPageEvent p_PageEvent)
      : base(p_AnalyticsEvent, p_PageEvent)
    {
    }

    #endregion
  }
}
