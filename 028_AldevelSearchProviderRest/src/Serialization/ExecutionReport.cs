/*
 * Wraps one execution-report dictionary and exposes only its "children" list, wrapped as
 * ExecutionReportChildren so each child can be read as an ExecutionReportChild.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class ExecutionReport : JsonDictionaryWrapper
  {
    #region Properties

    public ExecutionReportChildren Children
    {
      get { return ReadListAs("children", list => new ExecutionReportChildren(list)); }
    }

    #endregion

    #region Ctors

    public ExecutionReport() : this(new Dictionary<String, Object>())
    {
    }

    public ExecutionReport(IDictionary<String, Object> p_Content) : base(p_Content)
    {
    }

    #endregion
  }
}
