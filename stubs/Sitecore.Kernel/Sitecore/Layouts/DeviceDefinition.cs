// Stand-in for the host's Sitecore.Layouts.DeviceDefinition: the layout and renderings of one device in a layout definition.
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace Sitecore.Layouts
{
    public class DeviceDefinition
    {
        public string ID { get; set; }

        public string Layout { get; set; }

        public ArrayList Renderings { get; } = new ArrayList();

        public int GetIndex(string uniqueId)
        {
            var renderings = Renderings.Cast<RenderingDefinition>().ToList();
            return renderings.FindIndex(rendering => string.Equals(rendering.UniqueId, uniqueId, StringComparison.OrdinalIgnoreCase));
        }

        public RenderingDefinition GetRenderingByUniqueId(string uniqueId)
        {
            var index = GetIndex(uniqueId);
            return index < 0 ? null : (RenderingDefinition)Renderings[index];
        }

        internal static DeviceDefinition FromXml(XElement element)
        {
            var device = new DeviceDefinition { ID = (string)element.Attribute("id"), Layout = (string)element.Attribute("l") };
            foreach (var rendering in element.Elements("r"))
            {
                device.Renderings.Add(RenderingDefinition.FromXml(rendering));
            }
            return device;
        }

        internal XElement ToXml() => new XElement("d",
            new XAttribute("id", ID ?? ""),
            Layout == null ? null : new XAttribute("l", Layout),
            Renderings.Cast<RenderingDefinition>().Select(rendering => rendering.ToXml()));
    }
}
