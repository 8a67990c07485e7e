/*
 * Flattens the renderings of all devices in a layout definition. Null devices, devices with a null
 * rendering list and null renderings are skipped. The result is lazy and reads the definition
 * again on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.UI
{
    public class LayoutDefinitionHelper : ILayoutDefinitionHelper
    {
        public IEnumerable<IRenderingDefinition> GetAllValidRenderings(ILayoutDefinition p_LayoutDefinition)
        {
            Precondition.NotNull(p_LayoutDefinition, () => p_LayoutDefinition);

            return p_LayoutDefinition.Devices.Where(IsValidDeviceDefinition).SelectMany(device => device.Renderings).Where(IsValidRenderingDefinition);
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
