/*
 * Helpers that read an attribute or find children by name on an XmlNode, returning null or an
 * empty sequence when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Utils
{
	public static class XmlUtilities
	{
		public static string GetXmlAttribute(string p_ConfigurationKey, XmlNode p_XmlNode)
		{
			Precondition.NotEmpty(p_ConfigurationKey, () => p_ConfigurationKey);

			// Stays null when the node is null, has no attribute collection, or lacks the key.
			string attributeValue = null;

			if (p_XmlNode != null && p_XmlNode.Attributes != null)
			{
			    XmlAttribute attribute = p_XmlNode.Attributes[p_ConfigurationKey];

				if (attribute != null)
				{
					attributeValue = attribute.Value;
				}
			}

			return attributeValue;
		}

		public static XmlNode GetChildNode(string p_ChildNodeName, XmlNode p_XmlNode)
		{
			Precondition.NotEmpty(p_ChildNodeName, () => p_ChildNodeName);
			Precondition.NotNull(p_XmlNode, () => p_XmlNode);

			// Returns the first child whose name matches ignoring case, or null when none does.
			return GetChildNodes(p_ChildNodeName, p_XmlNode).FirstOrDefault();
		}

		public static IEnumerable<XmlNode> GetChildNodes(string p_ChildNodeName, XmlNode p_XmlNode)
		{
			Precondition.NotEmpty(p_ChildNodeName, () => p_ChildNodeName);
			Precondition.NotNull(p_XmlNode, () => p_XmlNode);

			// Only direct children are searched; the result is lazy and re-evaluated on each
			// enumeration.
			return p_XmlNode.ChildNodes.Cast<XmlNode>()
				.Where(node => node.Name.EqualsIgnoreCase(p_ChildNodeName));
		}
	}
}
