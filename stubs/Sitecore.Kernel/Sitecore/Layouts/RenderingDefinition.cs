// Stand-in for the host's Sitecore.Layouts.RenderingDefinition: one rendering of a device in a layout definition.
using System.Xml.Linq;

namespace Sitecore.Layouts
{
    public class RenderingDefinition
    {
        public string ItemID { get; set; }

        public string UniqueId { get; set; }

        public string Placeholder { get; set; }

        public string Datasource { get; set; }

        public string Parameters { get; set; }

        /// <summary>
        /// Reads only these five attributes, so other attributes the host's rendering definition
        /// keeps (such as caching or rules) are lost when ToXml writes it back.
        /// </summary>
        internal static RenderingDefinition FromXml(XElement element) => new RenderingDefinition
        {
            ItemID = (string)element.Attribute("id"),
            UniqueId = (string)element.Attribute("uid"),
            Placeholder = (string)element.Attribute("ph"),
            Datasource = (string)element.Attribute("ds"),
            Parameters = (string)element.Attribute("par")
        };

        internal XElement ToXml() => new XElement("r",
            new XAttribute("id", ItemID ?? ""),
            UniqueId == null ? null : new XAttribute("uid", UniqueId),
            Placeholder == null ? null : new XAttribute("ph", Placeholder),
            Datasource == null ? null : new XAttribute("ds", Datasource),
            Parameters == null ? null : new XAttribute("par", Parameters));
    }
}
