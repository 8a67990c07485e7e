// Stand-in for the host's Sitecore.Layouts.LayoutDefinition: the layout field's XML, <r><d id="device" l="layout"><r id="rendering" .../></d></r>.
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace Sitecore.Layouts
{
    public class LayoutDefinition
    {
        public ArrayList Devices { get; } = new ArrayList();

        public static LayoutDefinition Parse(string xml)
        {
            var definition = new LayoutDefinition();
            if (!string.IsNullOrEmpty(xml))
            {
                foreach (var device in XElement.Parse(xml).Elements("d"))
                {
                    definition.Devices.Add(DeviceDefinition.FromXml(device));
                }
            }
            return definition;
        }

        /// <summary>The device of that id; added empty when the layout has none yet.</summary>
        public DeviceDefinition GetDevice(string deviceId)
        {
            var device = Devices.Cast<DeviceDefinition>().FirstOrDefault(candidate => string.Equals(candidate.ID, deviceId, System.StringComparison.OrdinalIgnoreCase));
            if (device == null)
            {
                Devices.Add(device = new DeviceDefinition { ID = deviceId });
            }
            return device;
        }

        public string ToXml() => new XElement("r", Devices.Cast<DeviceDefinition>().Select(device => device.ToXml())).ToString(SaveOptions.DisableFormatting);
    }
}
