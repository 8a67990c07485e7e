using System.Xml;

namespace Aldevel.SearchProvider.Configuration
{
  /// <summary>
  /// Finds, adds and removes pipeline processors in a configuration document.
  /// </summary>
  public interface IPipelineConfigurationHelper
  {
    XmlElement FindProcessor(XmlDocument p_Config, string p_ProcessorXPath, string p_TypeName);

    XmlElement AddProcessor(XmlNode p_PipelineNode, string p_TypeName);

    void AddComment(XmlNode p_Node, string p_Comment);

    void AddChildElement(XmlNode p_Node, string p_Name, string p_Value);

    void RemoveNode(XmlNode p_Node);
  }
}
