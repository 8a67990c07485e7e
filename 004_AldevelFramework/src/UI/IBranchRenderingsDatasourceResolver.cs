using Aldevel.Framework.Items;

namespace Aldevel.Framework.UI
{
  /// <summary>
  /// Turns relative datasource paths in branch items into absolute ones.
  /// </summary>
  public interface IBranchRenderingsDatasourceResolver
  {
    // Resolves all the relative datasource paths to absolute datasource path in the branch item of an item.
    void ResolveAllBranchDatasourcePaths(IItem p_Item);
  }
}
