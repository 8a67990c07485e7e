/*
 * Typed view over a query-correction JSON object. It holds the corrected query string under
 * "correctedQuery" and the per-word corrections under "wordCorrections". The query string can be
 * read and written. The word list is created empty in the dictionary when absent or null, and a
 * new WordCorrections wrapper is returned on each read.
 */
using System.Collections.Generic;
using Aldevel.Framework;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class QueryCorrection : JsonDictionaryWrapper
  {
    // Properties --------------------------------------------------------------
    public string CorrectedQuery
    {
      get
      {
        return ReadAs<string>("correctedQuery");
      }
      set
      {
        this["correctedQuery"] = value;
      }
    }

    public WordCorrections WordCorrections
    {
      get
      {
        return ReadListAs<WordCorrections>("wordCorrections",
          p_List => new WordCorrections(p_List));
      }
    }

    // Constructors ------------------------------------------------------------
    public QueryCorrection()
      : this(new Dictionary<string, object>())
    {
    }

    public QueryCorrection(IDictionary<string, object> p_Content)
      : base(p_Content)
    {
    }
  }
}
