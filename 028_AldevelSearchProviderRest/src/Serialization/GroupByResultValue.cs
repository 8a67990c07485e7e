/*
 * Wraps one value of a group-by result. The scalar properties read their keys with ReadAs and
 * write back through the indexer under the same keys. ComputedFieldResults is read-only and wraps
 * the raw "computedFieldResults" list as a ValueTypeListWrapper<Double>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class GroupByResultValue : JsonDictionaryWrapper
  {
    #region Properties

    /// <summary>
    /// The declared type is ListWrapper&lt;Double&gt;, so callers see only the base list API, not
    /// the value-type wrapper.
    /// </summary>
    public ListWrapper<Double> ComputedFieldResults
    {
      get { return ReadListAs("computedFieldResults", p_List => new ValueTypeListWrapper<Double>(p_List)); }
    }

    public String LookupValue
    {
      get { return ReadAs<String>("lookupValue"); }
      set { this["lookupValue"] = value; }
    }

    public Int32 NumberOfResults
    {
      get { return ReadAs<Int32>("numberOfResults"); }
      set { this["numberOfResults"] = value; }
    }

    public Int32 Score
    {
      get { return ReadAs<Int32>("score"); }
      set { this["score"] = value; }
    }

    public String Value
    {
      get { return ReadAs<String>("value"); }
      set { this["value"] = value; }
    }

    public String ValueType
    {
      get { return ReadAs<String>("valueType"); }
      set { this["valueType"] = value; }
    }
    #endregion

    #region Ctors

    public GroupByResultValue() : this(new Dictionary<String, Object>())
    {
    }

    public GroupByResultValue(IDictionary<String, Object> p_Content) : base(p_Content)
    {
    }

    #endregion
  }
}
