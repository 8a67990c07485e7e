/*
 * Typed list of ExecutionReport wrappers over a raw IList; ConvertValue casts each element with
 * as, so a non-dictionary element is passed on as null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class ExecutionReports : Framework.Collections.ListWrapper<ExecutionReport>
  {
    #region Ctors

    public ExecutionReports(IList p_List) : base(p_List)
    {
    }

    #endregion

    #region Methods

    protected override ExecutionReport ConvertValue(Object p_Value)
    {
      return new ExecutionReport(p_Value as IDictionary<String, Object>);
    }

    #endregion
  }
}
