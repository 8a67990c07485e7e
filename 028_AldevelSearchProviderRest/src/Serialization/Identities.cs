/*
 * Typed list of Identity wrappers over a raw IList; ConvertValue passes the element, cast with as,
 * to the Identity constructor, or null if it is not a dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class Identities : Framework.Collections.ListWrapper<Identity>
  {
    #region Ctors

    public Identities(IList p_List) : base(p_List)
    {
    }

    #endregion

    #region Methods

    protected override Identity ConvertValue(Object p_Value)
    {
      return new Identity(p_Value as IDictionary<String, Object>);
    }

    #endregion
  }
}
