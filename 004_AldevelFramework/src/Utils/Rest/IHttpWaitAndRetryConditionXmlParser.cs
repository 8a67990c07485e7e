/*
 * Builds a retry condition from an XML node.
 */
using System.Xml;

namespace Aldevel.Framework.Utils.Rest
{
  public interface IHttpWaitAndRetryConditionXmlParser
  {
    IHttpWaitAndRetryCondition Parse(XmlNode p_Node);
  }
}
