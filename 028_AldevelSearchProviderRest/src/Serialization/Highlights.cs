/*
 * Typed list of Highlight wrappers over a raw IList; ConvertValue wraps each element after an as
 * cast to a string-keyed dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class Highlights : Framework.Collections.ListWrapper<Highlight>
  {
    #region Ctors

    public Highlights(IList p_List) : base(p_List)
    {
    }

    #endregion

    #region Methods

    protected override Highlight ConvertValue(Object p_Value)
    {
      return new Highlight(p_Value as IDictionary<String, Object>);
    }

    #endregion
  }
}
