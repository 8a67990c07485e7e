/*
 * Converts layouts between JSON and XML, and gets the client device ID.
 */
using Sitecore.Data;

namespace Aldevel.Framework.Utils
{
  public interface IWebEditUtil
  {
    string ConvertJSONLayoutToXML(string p_Json);

    string ConvertXMLLayoutToJSON(string p_Xml);

    ID GetClientDeviceId();
  }
}
