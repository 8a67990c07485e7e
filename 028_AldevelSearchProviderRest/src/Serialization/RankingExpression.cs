/*
 * Typed view over a ranking-expression JSON object with a read-write "expression" string and an
 * integer "modifier". Both setters write straight into the wrapped dictionary under those keys.
 */
using System.Collections.Generic;
using Aldevel.Framework;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class RankingExpression : JsonDictionaryWrapper
  {
    // Properties --------------------------------------------------------------
    public string Expression
    {
      get
      {
        return ReadAs<string>("expression");
      }
      set
      {
        this["expression"] = value;
      }
    }

    public int Modifier
    {
      get
      {
        // Reads as 0 when the key is missing or the stored value is not a boxed int, since ReadAs
        // needs an exact type match.
        return ReadAs<int>("modifier");
      }
      set
      {
        this["modifier"] = value;
      }
    }

    // Constructors ------------------------------------------------------------
    public RankingExpression()
      : this(new Dictionary<string, object>())
    {
    }

    public RankingExpression(IDictionary<string, object> p_Content)
      : base(p_Content)
    {
    }
  }
}
