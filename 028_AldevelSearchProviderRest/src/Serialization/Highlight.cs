/*
 * Read-write view of one highlight, an Int32 offset and length pair stored under "offset" and
 * "length"; setters write through the wrapper's indexer under the keys the getters read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class Highlight : JsonDictionaryWrapper
  {
    #region Properties

    public Int32 Length
    {
      get { return ReadAs<Int32>("length"); }
      set { this["length"] = value; }
    }

    public Int32 Offset
    {
      get { return ReadAs<Int32>("offset"); }
      set { this["offset"] = value; }
    }

    #endregion

    #region Ctors

    public Highlight() : this(new Dictionary<String, Object>())
    {
    }

    public Highlight(IDictionary<String, Object> p_Content) : base(p_Content)
    {
    }

    #endregion
  }
}
