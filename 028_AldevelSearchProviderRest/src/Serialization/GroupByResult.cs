/*
 * Wraps one group-by result: Field is a read-write string under "field", and GroupByValues wraps
 * the raw list under the "values" key as GroupByResultValues, a typed list of per-value wrappers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class GroupByResult : JsonDictionaryWrapper
  {
    #region Properties

    public String Field
    {
      get { return ReadAs<String>("field"); }
      set { this["field"] = value; }
    }

    public GroupByResultValues GroupByValues
    {
      get { return ReadListAs("values", p_List => new GroupByResultValues(p_List)); }
    }

    #endregion

    #region Ctors

    public GroupByResult() : this(new Dictionary<String, Object>())
    {
    }

    public GroupByResult(IDictionary<String, Object> p_Content) : base(p_Content)
    {
    }

    #endregion
  }
}
