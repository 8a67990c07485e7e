namespace Aldevel.UI.Core.Rules.QueryNodes
{
    /// <summary>
    /// Defines a query node object that represents a set of restrictions in the <see cref="Query"/>.
    /// </summary>
    public interface IQueryNode
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        string Type { get; }
    }
}
