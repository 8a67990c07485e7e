/*
 * A facet event that also exposes the start and end of a selected range, read from the event's
 * custom metadata through the base lookup helper.
 */
namespace Aldevel.Analytics.Events
{
  public class FacetRangeEvent : FacetEvent
  {
    #region Constants and Fields

    /// <summary>
    /// These keys are the metadata names looked up below; renaming one stops its value from being
    /// found.
    /// </summary>
    public const string FACET_RANGE_END = "facetRangeEnd";
    public const string FACET_RANGE_START = "facetRangeStart";

    #endregion

    #region Properties

    public string FacetRangeEnd
    {
      get { return TryGetCustomMetadata(FACET_RANGE_END); }
    }

    public string FacetRangeStart
    {
      get { return TryGetCustomMetadata(FACET_RANGE_START); }
    }

    #endregion

    #region Constructors

    public FacetRangeEvent(AnalyticsEvent p_AnalyticsEvent, AnalyticsPageEvent p_PageEvent)
      : base(p_AnalyticsEvent, p_PageEvent)
    {
    }

    #endregion
  }
}
