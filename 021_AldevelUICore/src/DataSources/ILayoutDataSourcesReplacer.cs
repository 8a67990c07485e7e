using System;
using Aldevel.Framework.Databases;

namespace Aldevel.UI.Core.DataSources
{
    /// <summary>
    /// Replaces all absolute renderings datasources in the layout by a relative path value
    /// Relative paths are calculated from the current item path.
    /// </summary>
    [Obsolete("Use \"Aldevel.Framework.UI.ILayoutDataSourcesReplacer\" instead.")]
    public interface ILayoutDataSourcesReplacer
    {
        /// <summary>
        /// Get a valid typical layoutXML value containing relative renders datasources paths (or empty if nothing was replaced) from the provided valid layoutXML.
        /// If a path can't be resolved, it will be left unchanged.
        /// </summary>
        /// <param name="p_ValidLayoutFieldXml">The valid layoutXML input value.</param>
        /// <param name="p_Database">System database.</param>
        /// <param name="p_CurrentItemPath">Reference item path.</param>
        /// <returns>The new valid layoutXML with relative renders datasources paths (or empty if nothing was replaced).</returns>
        string GetNewLayoutXmlWithRelativeDatasources(string p_ValidLayoutFieldXml, IDatabaseWrapper p_Database, string p_CurrentItemPath);
    }
}
