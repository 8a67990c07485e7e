// Stand-in for the host's Sitecore.Data.Items.ItemVisualization: an item's layout and renderings per device, read from its layout field.
using System.Linq;
using Sitecore.Layouts;

namespace Sitecore.Data.Items
{
    public class ItemVisualization
    {
        private readonly Item m_Item;

        public ItemVisualization(Item item)
        {
            m_Item = item;
        }

        public LayoutItem Layout => GetLayout(Context.Device);

        public LayoutItem GetLayout(DeviceItem device)
        {
            var layoutId = GetDevice(device)?.Layout;
            var layout = ID.IsID(layoutId) ? m_Item.Database?.GetItem(ID.Parse(layoutId)) : null;
            return layout == null ? null : new LayoutItem(layout);
        }

        /// <summary>
        /// The checkSecurity argument is ignored in this stub. In Sitecore, true leaves out the
        /// renderings whose items the context user may not read.
        /// </summary>
        public RenderingReference[] GetRenderings(DeviceItem device, bool checkSecurity)
        {
            var definition = GetDevice(device);
            if (definition == null)
            {
                return new RenderingReference[0];
            }
            return definition.Renderings.Cast<RenderingDefinition>()
                .Where(rendering => ID.IsID(rendering.ItemID))
                .Select(rendering => new RenderingReference
                {
                    Placeholder = rendering.Placeholder,
                    RenderingID = ID.Parse(rendering.ItemID),
                    Settings = new RenderingSettings { DataSource = rendering.Datasource, Parameters = rendering.Parameters }
                })
                .ToArray();
        }

        private DeviceDefinition GetDevice(DeviceItem device)
        {
            var layout = m_Item[FieldIDs.LayoutField];
            return device == null || string.IsNullOrEmpty(layout) ? null : LayoutDefinition.Parse(layout).GetDevice(device.ID.ToString());
        }
    }
}
