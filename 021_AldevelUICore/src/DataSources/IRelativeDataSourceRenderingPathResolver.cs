using System;

namespace Aldevel.UI.Core.DataSources
{
    /// <summary>
    /// Provides helpers to resolve relative renderings and items paths.
    /// </summary>
    [Obsolete("Use \"Aldevel.Framework.UI.IRelativeDataSourceRenderingPathResolver\" instead.")]
    public interface IRelativeDataSourceRenderingPathResolver
    {
        /// <summary>
        /// Resolves a new calculated relative path from the datasource path.
        /// </summary>
        /// <param name="p_DataSourcePath">The existing datasource path for a rendering or an item.</param>
        /// <param name="p_CurrentItemPath">The reference item path.</param>
        /// <returns>A new calculated relative path to the datasource path.</returns>
        string ResolveNewRelativeRenderingDatasource(string p_DataSourcePath, string p_CurrentItemPath);
    }
}
