/*
 * Adapts a Sitecore layout device definition to IDeviceDefinition. Its renderings are exposed as
 * RenderingDefinitionWrapper objects, and index and unique-id lookups pass through to the wrapped
 * definition after their arguments are checked.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Renderings;

namespace Aldevel.Framework.Items
{
    using Sitecore.Layouts;
    using System.Collections.Generic;
    using System.Linq;

    public class DeviceDefinitionWrapper : IDeviceDefinition
    {
        private readonly DeviceDefinition m_DeviceDefinition;

        public IEnumerable<IRenderingDefinition> Renderings { get; private set; }

        public DeviceDefinitionWrapper(DeviceDefinition p_DeviceDefinition)
        {
            Precondition.NotNull(p_DeviceDefinition, () => () => p_DeviceDefinition);
            m_DeviceDefinition = p_DeviceDefinition;

            // This is a deferred LINQ query, so each enumeration of Renderings reads the device's
            // rendering list again and creates fresh wrappers. Later changes to the definition
            // therefore show up.
            Renderings = p_DeviceDefinition.Renderings.Cast<RenderingDefinition>()
                .Select(rendering => new RenderingDefinitionWrapper(rendering));
        }

        public int GetIndex(string p_Id)
        {
            Precondition.NotEmpty(p_Id, () => () => p_Id);
            return m_DeviceDefinition.GetIndex(p_Id);
        }

        public IRenderingDefinition GetRenderingByUniqueId(string p_UniqueId)
        {
            Precondition.NotEmpty(p_UniqueId, () => () => p_UniqueId);

            var rendering = m_DeviceDefinition.GetRenderingByUniqueId(p_UniqueId);

            // A unique id that matches no rendering gives null rather than a wrapper.
            return rendering == null ? null : new RenderingDefinitionWrapper(rendering);
        }
    }
}
