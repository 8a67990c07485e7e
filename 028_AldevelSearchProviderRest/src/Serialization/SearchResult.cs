/*
 * Typed view over one search-result JSON object covering text fields, URIs, flags, scores,
 * highlight lists, a parent result, and nested attachment and child-result lists. Scalars read
 * through ReadAs and write straight to the indexer. List getters go through ReadListAs, which
 * stores an empty list when the key is absent or null. SearchResults wraps each nested element as
 * another SearchResult, so attachments and child results form a tree of the same type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class SearchResult : JsonDictionaryWrapper
  {
    // Properties --------------------------------------------------------------
    public SearchResults Attachments
    {
      get
      {
        // Attachments use the same SearchResults list type as child and top-level results, so each
        // attachment exposes every property of this class.
        return ReadListAs<SearchResults>("attachments",
          p_List => new SearchResults(p_List));
      }
    }

    public SearchResults ChildResults
    {
      get
      {
        return ReadListAs<SearchResults>("childResults",
          p_List => new SearchResults(p_List));
      }
    }

    public string ClickUri
    {
      get
      {
        return ReadAs<string>("clickUri");
      }
      set
      {
        this["clickUri"] = value;
      }
    }

    public string Excerpt
    {
      get
      {
        return ReadAs<string>("excerpt");
      }
      set
      {
        this["excerpt"] = value;
      }
    }

    public Highlights ExcerptHighlights
    {
      get
      {
        // Each highlight getter returns a new Highlights wrapper over the same stored list on
        // every read.
        return ReadListAs<Highlights>("excerptHighlights",
          p_List => new Highlights(p_List));
      }
    }

    public string FirstSentences
    {
      get
      {
        return ReadAs<string>("firstSentences");
      }
      set
      {
        this["firstSentences"] = value;
      }
    }

    public Highlights FirstSentencesHighlights
    {
      get
      {
        return ReadListAs<Highlights>("firstSentencesHighlights",
          p_List => new Highlights(p_List));
      }
    }

    public string Flags
    {
      get
      {
        return ReadAs<string>("flags");
      }
      set
      {
        this["flags"] = value;
      }
    }

    public bool HasHtmlVersion
    {
      get
      {
        // The boolean properties read as false when the key is missing or not stored as bool.
        return ReadAs<bool>("hasHtmlVersion");
      }
      set
      {
        this["hasHtmlVersion"] = value;
      }
    }

    public bool HasMobileHtmlVersion
    {
      get
      {
        return ReadAs<bool>("hasMobileHtmlVersion");
      }
      set
      {
        this["hasMobileHtmlVersion"] = value;
      }
    }

    public bool IsTopResult
    {
      get
      {
        return ReadAs<bool>("isTopResult");
      }
      set
      {
        this["isTopResult"] = value;
      }
    }

    public SearchResult ParentResult
    {
      get
      {
        // A raw nested dictionary is wrapped on first read and stored back under "parentResult",
        // so later reads return that same instance. The setter stores the given wrapper object
        // directly.
        return ReadAs<SearchResult>("parentResult");
      }
      set
      {
        this["parentResult"] = value;
      }
    }

    public double PercentScore
    {
      get
      {
        // The score is stored as a decimal. For example, decimal 87.5 reads as 87.5, while a
        // stored double or int fails the exact-type check and reads as 0.
        return (double)ReadAs<decimal>("percentScore");
      }
      set
      {
        // Converting to decimal keeps the stored type in line with the getter's check.
        // Convert.ToDecimal throws OverflowException for NaN, infinities and values outside the
        // decimal range.
        this["percentScore"] = System.Convert.ToDecimal(value);
      }
    }

    public string PrintableUri
    {
      get
      {
        return ReadAs<string>("printableUri");
      }
      set
      {
        this["printableUri"] = value;
      }
    }

    public Highlights PrintableUriHighlights
    {
      get
      {
        return ReadListAs<Highlights>("printableUriHighlights",
          p_List => new Highlights(p_List));
      }
    }

    public string RankingInfo
    {
      get
      {
        return ReadAs<string>("rankingInfo");
      }
      set
      {
        this["rankingInfo"] = value;
      }
    }

    public IDictionary<string, object> Raw
    {
      get
      {
        object value;
        // A missing key is filled with an empty dictionary that stays stored, so the caller gets
        // an object it can add to. A key that is present but holds null or another type still
        // reads as null, because the fill runs only when the key is absent.
        if (!TryGetValue("raw", out value))
        {
          this["raw"] = new Dictionary<string, object>();
        }
        return ReadAs<IDictionary<string, object>>("raw");
      }
    }

    public int Score
    {
      get
      {
        // Score is read as an exact int, unlike PercentScore, which is stored as a decimal.
        return ReadAs<int>("score");
      }
      set
      {
        this["score"] = value;
      }
    }

    public string Summary
    {
      get
      {
        return ReadAs<string>("summary");
      }
      set
      {
        this["summary"] = value;
      }
    }

    public Highlights SummaryHighlights
    {
      get
      {
        return ReadListAs<Highlights>("summaryHighlights",
          p_List => new Highlights(p_List));
      }
    }

    public string Title
    {
      get
      {
        return ReadAs<string>("title");
      }
      set
      {
        this["title"] = value;
      }
    }

    public Highlights TitleHighlights
    {
      get
      {
        return ReadListAs<Highlights>("titleHighlights",
          p_List => new Highlights(p_List));
      }
    }

    public string UniqueId
    {
      get
      {
        return ReadAs<string>("uniqueId");
      }
      set
      {
        this["uniqueId"] = value;
      }
    }

    public string Uri
    {
      get
      {
        return ReadAs<string>("uri");
      }
      set
      {
        this["uri"] = value;
      }
    }

    // Constructors ------------------------------------------------------------
    public SearchResult()
      : this(new Dictionary<string, object>())
    {
    }

    /// <summary>
    /// Every nested wrapper built for attachments, child results or the parent result comes through
    /// this constructor, which also builds the top-level results.
    /// </summary>
    public SearchResult(IDictionary<string, object> p_Content)
      : base(p_Content)
    {
    }
  }
}
