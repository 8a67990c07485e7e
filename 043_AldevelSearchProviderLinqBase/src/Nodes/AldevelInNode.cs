using System;
using System.Collections.Generic;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{
  /// <summary>
  /// Node for an "in" query that runs a predicate and links the outfield to the infield. The fields
  /// are not checked for null or empty.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelInNode : QueryNode
  {
    /// <summary>
    /// The type of the node.
    /// </summary>
    public override QueryNodeType NodeType
    {
      get
      {
        return AldevelNodeTypeEnum.AldevelIn;
      }
    }

    /// <summary>
    /// Gets or sets the outfield.
    /// </summary>
    /// <value>The outfield.</value>
    public string Outfield { get; set; }

    /// <summary>
    /// Gets or sets the infield.
    /// </summary>
    /// <value>The infield.</value>
    public string Infield { get; set; }

    /// <summary>
    /// Gets or sets the predicate to execute inside the "in" statement.
    /// </summary>
    /// <value>The predicate node.</value>
    public QueryNode PredicateNode { get; protected set; }

    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        // Only the predicate is a subnode; the two field names are plain strings and are not
        // visited.
        yield return this.PredicateNode;
      }
    }

    public AldevelInNode( string p_Outfield, string p_Infield, QueryNode p_PredicateNode )
    {
      PredicateNode = p_PredicateNode;
      Outfield = p_Outfield;
      Infield = p_Infield;
    }
  }
}
