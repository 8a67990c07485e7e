/*
 * Finds, creates and edits elements in an XML tree and writes Sitecore config patch elements. Path
 * methods walk an XmlElementPath one segment at a time through direct children: FindNode returns
 * null at the first missing segment, while FindOrCreateNode appends each missing element, and the
 * update, attribute and delete helpers build on one of the two. Child lookups compare element
 * names exactly, prefix included, but the name-attribute lookup ignores case. Every public method
 * except PatchDeleteByName traces entry and exit through the shared logger.
 */
using System.Xml;
using System.Linq;
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Xml
{
    /// <summary>
    /// Helper methods to manipulate an XML document.
    /// </summary>
    public static class XmlNodeExtensions
    {
        /// <summary>
        /// An empty attribute name makes NodeHasNameAndAttribute match on element name alone.
        /// </summary>
        public static XmlNode FindChildNode(this XmlNode p_CurrentNode, string p_ChildNodeName)
        {
            return p_CurrentNode.FindChildNode(p_ChildNodeName, string.Empty);
        }

        /// <summary>
        /// Searches direct children only, and the first match in document order wins; a non-empty
        /// p_AttributeName also requires the child's name attribute to equal it case-sensitively.
        /// Returns null when nothing matches.
        /// </summary>
        public static XmlNode FindChildNode(this XmlNode p_CurrentNode, string p_ChildNodeName, string p_AttributeName)
        {
            s_Logger.TraceEntering("FindChildNode");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.NotEmpty(p_ChildNodeName, () => () => p_ChildNodeName);

            var nodeFound = p_CurrentNode.ChildNodes.Cast<XmlNode>().FirstOrDefault(childNode => NodeHasNameAndAttribute(childNode, p_ChildNodeName, p_AttributeName));

            s_Logger.TraceExiting("FindChildNode");
            return nodeFound;
        }

        public static XmlNode FindChildNodeWithNameAttribute(this XmlNode p_CurrentNode, string p_ChildNodeNameAttributeValue)
        {
            s_Logger.TraceEntering("FindChildNodeWithNameAttribute");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.NotEmpty(p_ChildNodeNameAttributeValue, () => () => p_ChildNodeNameAttributeValue);

            // Any child qualifies whatever its element name; text and comment nodes have no
            // attributes, so GetAttributeValue gives null and the null check skips them.
            var node = p_CurrentNode.ChildNodes.Cast<XmlNode>().FirstOrDefault(childNode =>
            {
                string name = childNode.GetAttributeValue("name");
                return name != null && name.EqualsIgnoreCase(p_ChildNodeNameAttributeValue);
            });

            s_Logger.TraceExiting("FindChildNodeWithNameAttribute");
            return node;
        }

        public static XmlNode FindNode(this XmlNode p_CurrentNode, XmlElementPath p_NodePath)
        {
            s_Logger.TraceEntering("FindNode");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.EnumerableNotEmpty(p_NodePath, () => () => p_NodePath);

            var matchingNode = p_CurrentNode;
            // Each segment is looked up under the node found for the previous one; for segments a,
            // b, c with b missing under a, the loop breaks and null is returned without looking
            // for c.
            foreach (string pathPart in p_NodePath)
            {
                matchingNode = matchingNode.FindChildNode(pathPart);
                if (matchingNode == null)
                {
                    break;
                }
            }

            s_Logger.TraceExiting("FindNode");
            return matchingNode;
        }

        public static XmlNode FindOrCreateChildNode(this XmlNode p_CurrentNode, string p_ChildNodeName)
        {
            s_Logger.TraceEntering("FindOrCreateChildNode");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.NotEmpty(p_ChildNodeName, () => () => p_ChildNodeName);

            // Throws for a string that is not a valid XML name, before anything is searched or
            // created.
            XmlConvert.VerifyName(p_ChildNodeName);

            // A document node has no OwnerDocument, so the node itself creates the element when it
            // is the document.
            var document = p_CurrentNode.OwnerDocument ?? p_CurrentNode as XmlDocument;
            if (document == null)
            {
                throw new NotSupportedException("The use of FindOrCreateChildNode method on an XmlNode that is not part of an XmlDocument is not supported.");
            }

            var foundNode = p_CurrentNode.FindChildNode(p_ChildNodeName);
            if (foundNode == null)
            {
                foundNode = p_CurrentNode.AppendChild(document.CreateElement(p_ChildNodeName));
            }

            s_Logger.TraceExiting("FindOrCreateChildNode");
            return foundNode;
        }

        public static XmlNode FindOrCreateNode(this XmlNode p_CurrentNode, XmlElementPath p_NodePath)
        {
            s_Logger.TraceEntering("FindOrCreateNode");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.EnumerableNotEmpty(p_NodePath, () => () => p_NodePath);

            var matchingNode = p_CurrentNode;

            // Each missing segment is created in turn, so the result is never null and the whole
            // path exists afterwards.
            foreach (string pathPart in p_NodePath)
            {
                matchingNode = matchingNode.FindOrCreateChildNode(pathPart);
            }

            s_Logger.TraceExiting("FindOrCreateNode");
            return matchingNode;
        }

        public static string GetAttributeValue(this XmlNode p_CurrentNode, string p_AttributeName)
        {
            s_Logger.TraceEntering("GetAttributeValue");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.NotEmpty(p_AttributeName, () => () => p_AttributeName);

            string value = null;
            // Attributes is null for non-element nodes such as text, and the indexer gives null
            // for an absent attribute; both cases return null instead of throwing.
            if ((p_CurrentNode.Attributes != null) && (p_CurrentNode.Attributes[p_AttributeName] != null))
            {
                value = p_CurrentNode.Attributes[p_AttributeName].Value;
            }

            s_Logger.TraceExiting("GetAttributeValue");
            return value;
        }

        public static void UpdateOrCreateNode(this XmlNode p_CurrentNode, XmlElementPath p_NodePath, string p_Value)
        {
            s_Logger.TraceEntering("UpdateOrCreateNode");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.EnumerableNotEmpty(p_NodePath, () => () => p_NodePath);
            Precondition.NotNull(p_Value, () => () => p_Value);

            var node = p_CurrentNode.FindOrCreateNode(p_NodePath);
            // Setting InnerText replaces every existing child of the final node, elements
            // included, with one text value; an empty string is allowed.
            node.InnerText = p_Value;

            s_Logger.TraceExiting("UpdateOrCreateNode");
        }

        public static void SetNodeAttribute(this XmlNode p_XmlNode, XmlElementPath p_NodePath, string p_AttributeName, string p_Value)
        {
            s_Logger.TraceEntering("SetNodeAttribute");

            Precondition.NotNull(p_XmlNode, () => () => p_XmlNode);
            Precondition.NotEmpty(p_AttributeName, () => () => p_AttributeName);

            // Unlike UpdateOrCreateNode, this does not create the path; FindNode's own checks
            // cover p_NodePath, and a missing or non-element target is left alone without error.
            var elt = p_XmlNode.FindNode(p_NodePath) as XmlElement;
            if (elt != null)
            {
                // A null or empty value removes the attribute rather than writing an empty one.
                if (!string.IsNullOrEmpty(p_Value))
                {
                    elt.SetAttribute(p_AttributeName, p_Value);
                }
                else
                {
                    elt.RemoveAttribute(p_AttributeName);
                }
            }

            s_Logger.TraceExiting("SetNodeAttribute");
        }

        public static string GetNodeInnerText(this XmlNode p_CurrentNode, XmlElementPath p_NodePath)
        {
            s_Logger.TraceEntering("GetNodeInnerText");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.EnumerableNotEmpty(p_NodePath, () => () => p_NodePath);

            // Null means the path is missing, while an existing node without text gives an empty
            // string, so callers can tell the two apart.
            string innerText = null;
            XmlNode foundNode = p_CurrentNode.FindNode(p_NodePath);
            if (foundNode != null)
            {
                innerText = foundNode.InnerText;
            }

            s_Logger.TraceExiting("GetNodeInnerText");

            return innerText;
        }

        public static void PatchAttribute(this XmlNode p_CurrentNode, string p_AttributeName, string p_AttributeValue)
        {
            s_Logger.TraceEntering("PatchAttribute");

            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.NotEmpty(p_AttributeName, () => () => p_AttributeName);
            Precondition.NotNull(p_AttributeValue, () => () => p_AttributeValue);

            // A match needs the qualified name patch:attribute plus a name attribute equal to
            // p_AttributeName, so one patch child is kept per attribute.
            var patchAttributeNode = p_CurrentNode.FindChildNode("patch:attribute", p_AttributeName) as XmlElement;
            if (patchAttributeNode == null)
            {
                p_CurrentNode.CreatePatchAttributeNode(p_AttributeName, p_AttributeValue);
            }
            else
            {
                p_CurrentNode.ReplacePatchAttributeNode(patchAttributeNode, p_AttributeValue);
            }

            s_Logger.TraceExiting("PatchAttribute");
        }

        public static void PatchDeleteByName(this XmlNode p_CurrentNode, XmlElementPath p_NodePath, string p_NameToDelete)
        {
            Precondition.NotNull(p_CurrentNode, () => () => p_CurrentNode);
            Precondition.NotNull(p_NodePath, () => () => p_NodePath);
            Precondition.NotEmpty(p_NameToDelete, () => () => p_NameToDelete);

            // The path is created if absent; its last element is the target unless a sibling
            // already carries the wanted name.
            var currentNode = (XmlElement)p_CurrentNode.FindOrCreateNode(p_NodePath);
            // Searches the siblings, through the parent, for a name attribute equal to
            // p_NameToDelete ignoring case; the target element itself can be the match.
            var deleteNode = (XmlElement)currentNode.ParentNode.FindChildNodeWithNameAttribute(p_NameToDelete);

            if (deleteNode == null)
            {
                currentNode.SetAttribute("name", p_NameToDelete);
            }
            else
            {
                currentNode = deleteNode;
            }

            // Skipped when a patch:delete child already exists, so repeat calls for the same name
            // add no duplicate.
            if (currentNode.FindChildNode("patch:delete") == null)
            {
                // Uses the same patch namespace as CreatePatchAttributeNode, so the patch prefix
                // is bound to it.
                var patchDeleteElement = (p_CurrentNode as XmlDocument ?? currentNode.OwnerDocument).CreateElement("patch:delete", "http://www.sitecore.net/xmlconfig/");
                currentNode.AppendChild(patchDeleteElement);
            }
        }

        private static void CreatePatchAttributeNode(this XmlNode p_CurrentNode, string p_AttributeName, string p_AttributeValue)
        {
            // The new element records the target attribute in its own name attribute, holds the
            // value as text and is appended after any existing children.
            var patchAttributeNode = p_CurrentNode.OwnerDocument.CreateElement("patch:attribute", "http://www.sitecore.net/xmlconfig/");
            patchAttributeNode.SetAttribute("name", p_AttributeName);
            patchAttributeNode.InnerText = p_AttributeValue;

            p_CurrentNode.AppendChild(patchAttributeNode);
        }

        private static bool NodeHasNameAndAttribute(XmlNode p_Node, string p_ExpectedName, string p_ExpectedAttributeName)
        {
            // string.Equals here is an ordinal, case-sensitive comparison of the qualified name,
            // so a prefix must match exactly; the attribute test is skipped when no attribute name
            // is given.
            return p_Node.Name.Equals(p_ExpectedName) &&
                   (string.IsNullOrEmpty(p_ExpectedAttributeName) || p_Node.GetAttributeValue("name") == p_ExpectedAttributeName);
        }

        private static void ReplacePatchAttributeNode(this XmlNode p_CurrentNode, XmlElement p_OldElement, string p_AttributeValue)
        {
            // A shallow clone keeps the element's name, namespace and attributes but no children,
            // so only the new text remains; ReplaceChild keeps its place among its siblings.
            var newElement = p_OldElement.CloneNode(false);
            newElement.InnerText = p_AttributeValue;

            p_CurrentNode.ReplaceChild(newElement, p_OldElement);
        }

        /// <summary>
        /// In a static field initializer the current method is the static constructor, whose
        /// declaring type is XmlNodeExtensions, so the logger is named for this class.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
