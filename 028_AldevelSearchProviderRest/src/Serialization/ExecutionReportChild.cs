/*
 * Wraps one child entry of an execution report; ErrorMessage reads the "error" key, not a key
 * named after the property.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class ExecutionReportChild : JsonDictionaryWrapper
  {
    #region Properties

    public String ErrorMessage
    {
      get { return ReadAs<String>("error"); }
    }

    #endregion

    #region Ctors

    public ExecutionReportChild() : this(new Dictionary<String, Object>())
    {
    }

    public ExecutionReportChild(IDictionary<String, Object> p_Content) : base(p_Content)
    {
    }

    #endregion
  }
}
