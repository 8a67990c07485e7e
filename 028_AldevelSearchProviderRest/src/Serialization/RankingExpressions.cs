/*
 * List view that wraps each raw element of a JSON array as a RankingExpression. An element that is
 * not a string-keyed dictionary is passed to the RankingExpression constructor as null content.
 */
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class RankingExpressions : ListWrapper<RankingExpression>
  {
    // Constructors ------------------------------------------------------------
    public RankingExpressions(IList p_List)
      : base(p_List)
    {
    }

    // Overrides ---------------------------------------------------------------
    protected override RankingExpression ConvertValue(object p_Value)
    {
      return new RankingExpression(p_Value as IDictionary<string, object>);
    }
  }
}
