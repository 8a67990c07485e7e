// Stand-in for the host's Sitecore.Xml.XmlUtil: reads attributes of config nodes.
using System.Xml;

namespace Sitecore.Xml
{
    public static class XmlUtil
    {
        /// <summary>The attribute's value, or "" when the node or the attribute is missing.</summary>
        public static string GetAttribute(string name, XmlNode node, string defaultValue)
        {
            var attribute = node != null && node.Attributes != null ? node.Attributes[name] : null;
            return attribute != null ? attribute.Value : defaultValue;
        }

        public static string GetAttribute(string name, XmlNode node)
        {
            var attribute = node != null && node.Attributes != null ? node.Attributes[name] : null;
            return attribute != null ? attribute.Value : string.Empty;
        }
    }
}
