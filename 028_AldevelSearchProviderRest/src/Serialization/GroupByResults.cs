/*
 * Typed list of GroupByResult wrappers built over a raw IList; ConvertValue's as cast hands null
 * to the GroupByResult constructor for any non-dictionary element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class GroupByResults : ListWrapper<GroupByResult>
  {
    #region Ctors

    public GroupByResults(IList p_Content) : base(p_Content)
    {
    }

    #endregion

    #region Methods

    protected override GroupByResult ConvertValue(Object p_Value)
    {
      return new GroupByResult(p_Value as IDictionary<String, Object>);
    }

    #endregion
  }
}
