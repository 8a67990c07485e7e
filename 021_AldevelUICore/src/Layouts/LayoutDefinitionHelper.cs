/*
 * Flattens a layout definition into the renderings of its devices so callers can enumerate them
 * without null checks. Null devices, devices whose rendering list is null, and null renderings are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Core.Layouts
{
    [Obsolete("Use \"Aldevel.Framework.UI.LayoutDefinitionHelper\" instead.")]
    public class LayoutDefinitionHelper : ILayoutDefinitionHelper
    {
        public IEnumerable<IRenderingDefinition> GetAllValidRenderings(ILayoutDefinition p_LayoutDefinition)
        {
            Precondition.NotNull(p_LayoutDefinition, () => p_LayoutDefinition);

            // LINQ evaluates this lazily, so the filters run each time the result is enumerated. A
            // device with an empty rendering list adds nothing.
            return p_LayoutDefinition.Devices.Where(IsValidDeviceDefinition).SelectMany(device => device.Renderings)
                .Where(IsValidRenderingDefinition);
        }

        private bool IsValidDeviceDefinition(IDeviceDefinition p_DeviceDefinition)
        {
            return p_DeviceDefinition != null && p_DeviceDefinition.Renderings != null;
        }

        private bool IsValidRenderingDefinition(IRenderingDefinition p_RenderingDefinition)
        {
            return p_RenderingDefinition != null;
        }
    }
}
