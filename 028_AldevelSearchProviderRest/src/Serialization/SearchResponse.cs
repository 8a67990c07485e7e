/*
 * Typed view over a search-response JSON object. It exposes timing values, counts, an exception
 * entry, and list-valued group-by results, query corrections and results. List getters store an
 * empty list when their key is absent or null and return a fresh wrapper on each call. Debug is
 * built once from the whole response dictionary and cached in a field.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class SearchResponse : JsonDictionaryWrapper
  {
    // Fields ------------------------------------------------------------------
    private DebugInfo m_DebugInfo;

    // Properties --------------------------------------------------------------
    public DebugInfo Debug
    {
      get
      {
        if (m_DebugInfo == null)
        {
          // The response itself is passed as content, so DebugInfo reads from the top-level keys
          // rather than from a nested object. The field keeps this first instance for later reads.
          m_DebugInfo = ReadAs<DebugInfo>(this);
        }
        return m_DebugInfo;
      }
    }

    public TimeSpan Duration
    {
      get
      {
        // Durations are stored as whole milliseconds. For example, int 1500 becomes 1.5 seconds,
        // and a missing or non-int value gives TimeSpan.Zero.
        return TimeSpan.FromMilliseconds(ReadAs<int>("duration"));
      }
    }

    public ExceptionInfo Exception
    {
      get
      {
        return ReadAs<ExceptionInfo>("exception");
      }
      set
      {
        this["exception"] = value;
      }
    }

    public GroupByResults GroupByResults
    {
      get
      {
        return ReadListAs<GroupByResults>("groupByResults",
          p_List => new GroupByResults(p_List));
      }
    }

    public TimeSpan IndexDuration
    {
      get
      {
        return TimeSpan.FromMilliseconds(ReadAs<int>("indexDuration"));
      }
    }

    public QueryCorrections QueryCorrections
    {
      get
      {
        return ReadListAs<QueryCorrections>("queryCorrections",
          p_List => new QueryCorrections(p_List));
      }
    }

    public SearchResults Results
    {
      get
      {
        return ReadListAs<SearchResults>("results",
          p_List => new SearchResults(p_List));
      }
    }

    public int TotalCount
    {
      get
      {
        // TotalCount and TotalCountFiltered read as 0 when their keys are missing or not stored as
        // int.
        return ReadAs<int>("totalCount");
      }
    }

    public int TotalCountFiltered
    {
      get
      {
        return ReadAs<int>("totalCountFiltered");
      }
    }

    // Constructors ------------------------------------------------------------
    public SearchResponse()
      : this(new Dictionary<string, object>())
    {
    }

    public SearchResponse(IDictionary<string, object> p_Content)
      : base(p_Content)
    {
    }
  }
}
