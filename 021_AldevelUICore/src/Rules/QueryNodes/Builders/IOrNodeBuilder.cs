namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Builds and joins OR nodes.
    /// </summary>
    public interface IOrNodeBuilder : IBinaryNodeBuilder
    {
    }
}
