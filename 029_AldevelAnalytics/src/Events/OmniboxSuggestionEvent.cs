/*
 * Exposes omnibox suggestion details stored in a search event's custom metadata as typed read-only
 * properties. Each getter looks up its own key in SearchEvent.CustomMetadatas on every read, so it
 * reflects the event's current metadata. When the metadata is null or the key is absent, it falls
 * back to an empty string, or 0 for the ranking.
 */
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics.Events
{
  public class OmniboxSuggestionEvent
  {
    internal const string PARTIAL_QUERIES = "partialQueries";
    internal const string PARTIAL_QUERY = "partialQuery";
    internal const string SUGGESTION_RANKING = "suggestionRanking";
    internal const string SUGGESTIONS = "suggestions";

    private readonly SearchEvent m_SearchEvent;

    public string PartialQueries
    {
      get
      {
        string l_PartialQueries;

        if (m_SearchEvent.CustomMetadatas == null || !m_SearchEvent.CustomMetadatas.TryGetValue(PARTIAL_QUERIES, out l_PartialQueries))
        {
          return "";
        }

        return l_PartialQueries;
      }
    }

    public string PartialQuery
    {
      get
      {
        string l_PartialQuery;

        if (m_SearchEvent.CustomMetadatas == null || !m_SearchEvent.CustomMetadatas.TryGetValue(PARTIAL_QUERY, out l_PartialQuery))
        {
          return "";
        }

        return l_PartialQuery;
      }
    }

    public double SuggestionRanking
    {
      get
      {
        double l_SuggestionRanking;

        // The ranking is read from the same metadata through a double out parameter. Missing
        // metadata and a stored ranking of 0 both return 0, so callers cannot tell them apart.
        if (m_SearchEvent.CustomMetadatas == null || !m_SearchEvent.CustomMetadatas.TryGetValue(SUGGESTION_RANKING, out l_SuggestionRanking))
        {
          return 0;
        }

        return l_SuggestionRanking;
      }
    }

    public string Suggestions
    {
      get
      {
        string l_Suggestions;

        if (m_SearchEvent.CustomMetadatas == null || !m_SearchEvent.CustomMetadatas.TryGetValue(SUGGESTIONS, out l_Suggestions))
        {
          return "";
        }

        return l_Suggestions;
      }
    }

    public OmniboxSuggestionEvent(SearchEvent p_SearchEvent)
    {
      // A null event is rejected here, so the getters only need to guard against a null
      // CustomMetadatas.
      Precondition.NotNull(() => p_SearchEvent);

      m_SearchEvent = p_SearchEvent;
    }
  }
}
