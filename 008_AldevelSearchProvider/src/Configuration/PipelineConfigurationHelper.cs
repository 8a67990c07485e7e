/*
 * Finds, appends and removes processor elements in an XmlDocument. A processor matches by its type
 * attribute, trimmed and compared ignoring case, and new nodes are always appended as the last
 * child.
 */
using System;
using System.Linq;
using System.Xml;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Configuration
{
  /// <summary>
  /// Edits pipeline processors in a configuration document; a processor is known by its type attribute.
  /// </summary>
  public class PipelineConfigurationHelper : IPipelineConfigurationHelper
  {
    private const string PROCESSOR_ELEMENT_NAME = "processor";
    private const string TYPE_ATTRIBUTE_NAME = "type";

    public XmlElement FindProcessor(XmlDocument p_Config, string p_ProcessorXPath, string p_TypeName)
    {
      Precondition.NotNull(() => p_Config);
      Precondition.NotEmpty(() => p_ProcessorXPath);

      // A missing type attribute reads as "", so it never equals a non-empty name; the first match
      // is returned, or null if there is none.
      return p_Config.SelectNodes(p_ProcessorXPath).OfType<XmlElement>()
                     .FirstOrDefault(element => String.Equals(element.GetAttribute(TYPE_ATTRIBUTE_NAME).Trim(), p_TypeName, StringComparison.OrdinalIgnoreCase));
    }

    public XmlElement AddProcessor(XmlNode p_PipelineNode, string p_TypeName)
    {
      Precondition.NotNull(() => p_PipelineNode);

      XmlElement processor = OwnerDocument(p_PipelineNode).CreateElement(PROCESSOR_ELEMENT_NAME);
      processor.SetAttribute(TYPE_ATTRIBUTE_NAME, p_TypeName);
      p_PipelineNode.AppendChild(processor);
      return processor;
    }

    public void AddComment(XmlNode p_Node, string p_Comment)
    {
      Precondition.NotNull(() => p_Node);
      p_Node.AppendChild(OwnerDocument(p_Node).CreateComment(p_Comment));
    }

    public void AddChildElement(XmlNode p_Node, string p_Name, string p_Value)
    {
      Precondition.NotNull(() => p_Node);
      XmlElement child = OwnerDocument(p_Node).CreateElement(p_Name);
      child.InnerText = p_Value;
      p_Node.AppendChild(child);
    }

    public void RemoveNode(XmlNode p_Node)
    {
      // A null node, or one with no parent, is left as it is without error.
      p_Node?.ParentNode?.RemoveChild(p_Node);
    }

    private static XmlDocument OwnerDocument(XmlNode p_Node)
    {
      // An XmlDocument has no OwnerDocument, so a document passed as the node is used to create
      // children itself.
      return p_Node as XmlDocument ?? p_Node.OwnerDocument;
    }
  }
}
