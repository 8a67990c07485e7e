/*
 * Typed list over a raw IList of execution-report children; ConvertValue wraps an element as an
 * ExecutionReportChild, and an element that isn't a string-keyed dictionary reaches the
 * constructor as null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class ExecutionReportChildren : ListWrapper<ExecutionReportChild>
  {
    #region Ctors

    public ExecutionReportChildren(IList p_List) : base(p_List)
    {
    }

    #endregion

    #region Methods

    protected override ExecutionReportChild ConvertValue(Object p_Value)
    {
      return new ExecutionReportChild(p_Value as IDictionary<String, Object>);
    }

    #endregion
  }
}
