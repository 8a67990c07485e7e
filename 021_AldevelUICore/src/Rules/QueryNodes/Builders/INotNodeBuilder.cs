namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Builds NOT nodes.
    /// </summary>
    public interface INotNodeBuilder : IUnaryNodeBuilder
    {
    }
}
