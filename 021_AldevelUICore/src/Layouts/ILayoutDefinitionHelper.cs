using System;
using System.Collections.Generic;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Core.Layouts
{
    /// <summary>
    /// Contains method that works on layout definition and renderings, but works in a specific way on Aldevel items.
    /// </summary>
    [Obsolete("Use \"Aldevel.Framework.UI.ILayoutDefinitionHelper\" instead.")]
    public interface ILayoutDefinitionHelper
    {
        /// <summary>
        /// Gets all the renderings that represent the Aldevel controls in the specified layout definition.
        /// Returns an empty IEnumerable if none are found.
        /// </summary>
        /// <param name="p_LayoutDefinition">The layout definition.</param>
        /// <returns>The renderings.</returns>
        /// <exception cref="T:System.ArgumentNullException">p_LayoutDefinition is null.</exception>
        IEnumerable<IRenderingDefinition> GetAllValidRenderings(ILayoutDefinition p_LayoutDefinition);
    }
}
