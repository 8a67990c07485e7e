/*
 * Typed list of GroupByResultValue wrappers over a raw IList; ConvertValue casts an element to a
 * string-keyed dictionary with as, so a mismatched element is wrapped from null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class GroupByResultValues : ListWrapper<GroupByResultValue>
  {
    #region Ctors

    public GroupByResultValues(IList p_Content) : base(p_Content)
    {
    }

    #endregion

    #region Methods

    protected override GroupByResultValue ConvertValue(Object p_Value)
    {
      return new GroupByResultValue(p_Value as IDictionary<String, Object>);
    }

    #endregion
  }
}
