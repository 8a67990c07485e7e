namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Builds and joins AND nodes.
    /// </summary>
    public interface IAndNodeBuilder : IBinaryNodeBuilder
    {
    }
}
