using System;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Core.DataSources
{
    /// <summary>
    /// Resolve placeholder and renderings datasources in the branch.
    /// </summary>
    [Obsolete("Use \"Aldevel.Framework.UI.IBranchRenderingsDatasourceResolver\" instead.")]
    public interface IBranchRenderingsDatasourceResolver
    {
        /// <summary>
        /// Resolve datasources of each rendering at each level of the branch
        /// </summary>
        /// <param name="p_Item">The item containing the branch with renderings and placeholders definitions.</param>
        void ResolveAllBranchDatasourcePaths(IItem p_Item);
    }
}
