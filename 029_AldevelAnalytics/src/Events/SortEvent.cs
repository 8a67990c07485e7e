/*
 * Reads the results sort criterion from a search event's custom metadata and classifies it as an
 * ascending or descending field sort. Both flags test SortByCriteria, which is empty when the
 * metadata or key is missing, and then both flags are false.
 */
using System.Text.RegularExpressions;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics.Events
{
  public class SortEvent
  {
    public const string RESULTS_SORT_BY_KEY = "resultsSortBy";

    private readonly SearchEvent m_SearchEvent;
    private static readonly Regex s_FieldAscendingRegex = new Regex(@"^@\w+ascending$",
      RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex s_FieldDescendingRegex = new Regex(@"^@\w+descending$",
      RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public bool IsFieldAscending
    {
      get { return s_FieldAscendingRegex.IsMatch(SortByCriteria); }
    }

    public bool IsFieldDescending
    {
      get { return s_FieldDescendingRegex.IsMatch(SortByCriteria); }
    }

    public string SortByCriteria
    {
      get
      {
        string l_SortByCriteria;
        return m_SearchEvent.CustomMetadatas != null && m_SearchEvent.CustomMetadatas.TryGetValue(RESULTS_SORT_BY_KEY, out l_SortByCriteria)
          ? l_SortByCriteria
          : "";
      }
    }

    public SortEvent(SearchEvent p_SearchEvent)
    {
      Precondition.NotNull(() => p_SearchEvent);

      m_SearchEvent = p_SearchEvent;
    }
  }
}
