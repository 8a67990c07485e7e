/*
 * Typed view over one word correction inside a query correction. It holds the original word, the
 * corrected word, and integer "offset" and "length" entries, all readable and writable through the
 * wrapped dictionary. The string properties read as null when missing. Offset and Length read as 0
 * when their key is missing or holds anything other than a boxed int.
 */
using System.Collections.Generic;
using Aldevel.Framework;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class WordCorrection : JsonDictionaryWrapper
  {
    // Properties --------------------------------------------------------------
    public string CorrectedWord
    {
      get
      {
        return ReadAs<string>("correctedWord");
      }
      set
      {
        this["correctedWord"] = value;
      }
    }

    public int Length
    {
      get
      {
        return ReadAs<int>("length");
      }
      set
      {
        this["length"] = value;
      }
    }

    public int Offset
    {
      get
      {
        return ReadAs<int>("offset");
      }
      set
      {
        this["offset"] = value;
      }
    }

    public string OriginalWord
    {
      get
      {
        return ReadAs<string>("originalWord");
      }
      set
      {
        this["originalWord"] = value;
      }
    }

    // Constructors ------------------------------------------------------------
    public WordCorrection()
      : this(new Dictionary<string, object>())
    {
    }

    public WordCorrection(IDictionary<string, object> p_Content)
      : base(p_Content)
    {
    }
  }
}
