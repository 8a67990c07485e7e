// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.QueryNodeType: the kinds of query node the parser builds.
namespace Sitecore.ContentSearch.Linq.Nodes
{
  public enum QueryNodeType
  {
    And, Or, Not, Negate, Equal, NotEqual, LessThan, LessThanOrEqual, GreaterThan, GreaterThanOrEqual,
    Contains, StartsWith, EndsWith, Like, Matches, WildcardMatch, Boost, Between, Field, Constant,
    MatchAll, MatchNone, Where, Filter, Take, Skip, Cast, OrderBy, Select, GetResults, GetFacets,
    FacetOn, FacetPivotOn, Any, All, Count, First, Last, Single, ElementAt, Max, Min, Join, GroupJoin, SelfJoin
  }
}
