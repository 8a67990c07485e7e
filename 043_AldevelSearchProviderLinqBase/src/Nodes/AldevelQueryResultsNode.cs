using System;
using System.Collections.Generic;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{  
  /// <summary>
  /// Query results node acting as a root for the projection.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelQueryResultsNode : QueryNode
  {
    /// <summary>
    /// Gets the options.
    /// </summary>
    /// <value>The options.</value>  
    public AldevelQueryResultsOptions AldevelQueryResultsOptions { get; protected set; }

    /// <summary>
    /// Gets the options (from sitecore).
    /// </summary>
    /// <value>The options.</value>  
    public GetResultsOptions Options { get; protected set; }

    /// <summary>
    /// Gets the source node.
    /// </summary>
    /// <value>The source node.</value>
    public QueryNode SourceNode { get; protected  set; }

    /// <summary>
    /// The query results node type.
    /// </summary>
    public override QueryNodeType NodeType
    {
      // Custom node type that marks the root node of the results projection.
      get
      {
        return AldevelNodeTypeEnum.AldevelQueryResults;
      }
    }

    /// <summary>
    /// The source node.
    /// </summary>
    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        yield return this.SourceNode;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelQueryResultsNode"/> class.
    /// </summary>
    /// <param name="p_SourceNode">The source node.</param>
    public AldevelQueryResultsNode(QueryNode p_SourceNode, AldevelQueryResultsOptions p_AldevelQueryResultsOptions)
    {
      // The Sitecore Options property is never set here, so it stays null unless a derived class
      // sets it.
      Precondition.NotNull(() => p_SourceNode);
      Precondition.NotNull(() => p_AldevelQueryResultsOptions);

      SourceNode = p_SourceNode;
      // Only the Aldevel options are stored; they are required by the check above.
      this.AldevelQueryResultsOptions = p_AldevelQueryResultsOptions;
    }
  }
}
