/*
 * Exposes the debug section of a search response as read-only typed properties over a string-keyed
 * dictionary: the four expression strings are read with ReadAs<String>, and the two lists are read
 * with ReadListAs, whose factory wraps the raw list as RankingExpressions or Identities.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class DebugInfo : JsonDictionaryWrapper
  {
    #region Properties

    public String AdvancedExpression
    {
      get { return ReadAs<String>("advancedExpression"); }
    }

    public String BasicExpression
    {
      get { return ReadAs<String>("basicExpression"); }
    }

    public String ConstantExpression
    {
      get { return ReadAs<String>("constantExpression"); }
    }

    public String DisjunctionExpression
    {
      get { return ReadAs<String>("disjunctionExpression"); }
    }

    public RankingExpressions RankingExpressions
    {
      get { return ReadListAs("rankingExpressions", p_List => new RankingExpressions(p_List)); }
    }

    public Identities UserIdentities
    {
      get { return ReadListAs("userIdentities", p_List => new Identities(p_List)); }
    }

    #endregion

    #region Ctors

    /// <summary>
    /// Starts from an empty dictionary, so a DebugInfo built this way has no keys to read.
    /// </summary>
    public DebugInfo() : this(new Dictionary<String, Object>())
    {
    }

    public DebugInfo(IDictionary<String, Object> p_Content) : base(p_Content)
    {
    }

    #endregion
  }
}
