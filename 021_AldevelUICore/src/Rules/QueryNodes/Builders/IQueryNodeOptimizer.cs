namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Represents a class able to optimize a query node tree structure
    /// </summary>
    public interface IQueryNodeOptimizer
    {
        /// <summary>
        /// Optimizes a node tree structure
        /// </summary>
        /// <param name="p_Node">The node</param>
        /// <returns>The optimized node</returns>
        IQueryNode Optimize(IQueryNode p_Node);
    }
}
