/*
 * Wraps an error payload dictionary, reading an Int32 status code and wrapping the raw list under
 * the singular key "executionReport" as an ExecutionReports collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class ErrorDetails : JsonDictionaryWrapper
  {
    #region Properties

    public Int32 StatusCode
    {
      get { return ReadAs<Int32>("statusCode"); }
    }

    public ExecutionReports ExecutionReports
    {
      get { return ReadListAs("executionReport", list => new ExecutionReports(list)); }
    }

    #endregion

    #region Ctors

    public ErrorDetails() : base(new Dictionary<String, Object>())
    {
    }

    public ErrorDetails(IDictionary<String, Object> p_Content) : base(p_Content)
    {
    }

    #endregion
  }
}
