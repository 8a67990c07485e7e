/*
 * List view that turns each raw element of a JSON array into a QueryCorrection. Each element is
 * handed to the QueryCorrection constructor as IDictionary<string, object>, so an element of any
 * other type gives that wrapper null content.
 */
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class QueryCorrections : ListWrapper<QueryCorrection>
  {
    // Constructors ------------------------------------------------------------
    public QueryCorrections(IList p_Content)
      : base(p_Content)
    {
    }

    // Overrides ---------------------------------------------------------------
    protected override QueryCorrection ConvertValue(object p_Value)
    {
      return new QueryCorrection(p_Value as IDictionary<string, object>);
    }
  }
}
