/*
 * Read-write view of an exception payload: Code and Context read their keys with ReadAs, and their
 * setters write through the wrapper's indexer under the same keys.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class ExceptionInfo : JsonDictionaryWrapper
  {
    #region Properties

    public Int32 Code
    {
      get { return ReadAs<Int32>("code"); }
      set { this["code"] = value; }
    }

    public String Context
    {
      get { return ReadAs<String>("context"); }
      set { this["context"] = value; }
    }

    #endregion

    #region Ctors

    public ExceptionInfo() : this(new Dictionary<String, Object>())
    {
    }

    public ExceptionInfo(IDictionary<String, Object> p_Content) : base(p_Content)
    {
    }

    #endregion
  }
}
