/*
 * Turns Sitecore join, group-join and self-join nodes into a single Aldevel filter. The outer
 * query is ANDed with an AldevelInNode that ties the outer and inner key fields to the inner
 * query, and the result goes to HandleGenericNode. For joins and group-joins, the matching
 * Sitecore method object is first stored as ScalarMethod on the shared AldevelCompositeQuery,
 * where SelectMethodResolver later reads it to pick the projection. The plain join also records
 * its key names as the parent and child fields.
 */
namespace Aldevel.SearchProvider.Linq
{
  using Sitecore.ContentSearch.Linq.Common;
  using Sitecore.ContentSearch.Linq.Methods;
  using Sitecore.ContentSearch.Linq.Nodes;
  using Sitecore.ContentSearch.Linq.Parsing;

  using Aldevel.AbstractLayer.FieldManagement;
  using Aldevel.Framework.Databases;
  using Aldevel.Framework.Templates;
  using Aldevel.SearchProvider.LinqBase;
  using Aldevel.SearchProvider.LinqBase.Helper;
  using Aldevel.SearchProvider.LinqBase.Nodes;
  using Aldevel.SearchProvider.LinqBase.QueryUtilities;

  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelQueryMapper : Aldevel.SearchProvider.LinqBase.AldevelQueryMapper
  {
    public AldevelQueryMapper(FieldNameTranslator p_FieldNameTranslator, IFieldQueryTranslatorMap<IFieldQueryTranslator> p_FieldTranslators, IIndexValueFormatter p_ValueFormatter, IQueryHelper p_QueryHelper, AldevelQueryMapperOptions p_QueryMapperOptions, IFieldTypeResolver p_FieldTypeResolver, IDatabaseWrapper p_DatabaseWrapper, ITemplateManager p_TemplateManager)
      : base(p_FieldNameTranslator, p_FieldTranslators, p_ValueFormatter, p_QueryHelper, p_QueryMapperOptions, p_FieldTypeResolver, p_DatabaseWrapper, p_TemplateManager)
    {
    }

    protected virtual AldevelQueryExpression HandleNode(GroupJoinNode p_Node, AldevelCompositeQuery p_QueryParams)
    {
      // The group-join's projection and key expressions are stored on the query parameters so the
      // select resolver can rebuild the grouped result later.
      p_QueryParams.ScalarMethod = new GroupJoinMethod(p_Node.GetOuterQueryable(), p_Node.GetInnerQueryable(), p_Node.OuterKey, p_Node.InnerKey, p_Node.OuterKeyExpression, p_Node.InnerKeyExpression, p_Node.SelectQuery, p_Node.EqualityComparer);
      QueryNode convertedNode = ConvertSitecoreJoinToAldevelJoinNode(p_Node.OuterQuery, p_Node.InnerQuery, p_Node.OuterKey, p_Node.InnerKey);

      return HandleGenericNode(convertedNode, p_QueryParams);
    }

    protected virtual AldevelQueryExpression HandleNode(JoinNode p_Node, AldevelCompositeQuery p_QueryParams)
    {
      p_QueryParams.ScalarMethod = new JoinMethod(p_Node.GetOuterQueryable(), p_Node.GetInnerQueryable(), p_Node.OuterKey, p_Node.InnerKey, p_Node.OuterKeyExpression, p_Node.InnerKeyExpression, p_Node.SelectQuery, p_Node.EqualityComparer);
      QueryNode convertedNode = ConvertSitecoreJoinToAldevelJoinNode(p_Node.OuterQuery, p_Node.InnerQuery, p_Node.OuterKey, p_Node.InnerKey);
      // The inner key becomes the parent field and the outer key the child field. For example,
      // inner key id and outer key parentid give parent field id and child field parentid.
      p_QueryParams.Params.ParentFieldName = p_Node.InnerKey;
      p_QueryParams.Params.ChildFieldName = p_Node.OuterKey;

      return HandleGenericNode(convertedNode, p_QueryParams);
    }

    protected virtual AldevelQueryExpression HandleNode(SelfJoinNode p_Node, AldevelCompositeQuery p_QueryParams)
    {
      // Unlike the other two joins, this leaves ScalarMethod as it is, so no join-specific
      // projection is chosen here.
      QueryNode convertedNode = ConvertSitecoreJoinToAldevelJoinNode(p_Node.OuterQuery, p_Node.InnerQuery, p_Node.OuterKey, p_Node.InnerKey);

      return HandleGenericNode(convertedNode, p_QueryParams);
    }

    private QueryNode ConvertSitecoreJoinToAldevelJoinNode(QueryNode p_OuterQueryNode, QueryNode p_InnerQueryNode, string p_OuterFieldName, string p_InnerFieldName)
    {
      // For example, outer key parentid and inner key id produce AndNode(outer query,
      // AldevelInNode(parentid, id, inner query)), so both the outer filter and the join condition
      // apply.
      AldevelInNode joinValueNode = new AldevelInNode(p_OuterFieldName, p_InnerFieldName, p_InnerQueryNode);

      return new AndNode(p_OuterQueryNode, joinValueNode);
    }
  }
}
