using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{
  /// <summary>
  /// Node types of the Aldevel query nodes, numbered after the host's own node types so that the
  /// two never collide.
  /// </summary>
  public static class AldevelNodeTypeEnum
  {
    public const QueryNodeType AldevelBoost = (QueryNodeType)1000;
    public const QueryNodeType Phonetic = (QueryNodeType)1001;
    public const QueryNodeType AldevelIn = (QueryNodeType)1002;
    public const QueryNodeType AldevelQueryResults = (QueryNodeType)1003;
    public const QueryNodeType AldevelAdvancedExpression = (QueryNodeType)1004;
    public const QueryNodeType AldevelConstantExpression = (QueryNodeType)1005;
    public const QueryNodeType ContainsKeyword = (QueryNodeType)1006;
    public const QueryNodeType ExactMatch = (QueryNodeType)1007;
  }
}
