// Stand-in for the host's Sitecore.Web.WebEditUtil: the page editor's layout in its JSON form (a list of devices, each
// {"id":..,"l":..,"r":[{rendering attributes}]}) to and from the layout definition XML, and the device the editor shows.
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Sitecore.Data;

namespace Sitecore.Web
{
    public static class WebEditUtil
    {
        public static string ConvertJSONLayoutToXML(string json)
        {
            var devices = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(json);
            var root = new XElement("r");
            foreach (var device in devices) {
                var element = new XElement("d", device.Where(pair => pair.Key != "r").Select(pair => new XAttribute(pair.Key, pair.Value ?? string.Empty)));
                object renderings;
                if (device.TryGetValue("r", out renderings) && renderings is System.Collections.IEnumerable) {
                    foreach (Dictionary<string, object> rendering in (System.Collections.IEnumerable)renderings) {
                        element.Add(new XElement("r", rendering.Select(pair => new XAttribute(pair.Key, pair.Value ?? string.Empty))));
                    }
                }
                root.Add(element);
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        public static string ConvertXMLLayoutToJSON(string xml)
        {
            var devices = XDocument.Parse(xml).Root.Elements("d").Select(device => {
                var values = device.Attributes().ToDictionary(attribute => attribute.Name.LocalName, attribute => (object)attribute.Value);
                values["r"] = device.Elements("r").Select(rendering => rendering.Attributes().ToDictionary(attribute => attribute.Name.LocalName, attribute => attribute.Value)).ToList();
                return values;
            }).ToList();
            return new JavaScriptSerializer().Serialize(devices);
        }

        /// <summary>The device of the "sc_device" query string value, else <see cref="ID.Null"/>.</summary>
        public static ID GetClientDeviceId()
        {
            ID deviceId;
            return ID.TryParse(WebUtil.GetQueryString("sc_device", string.Empty), out deviceId) ? deviceId : ID.Null;
        }
    }
}
