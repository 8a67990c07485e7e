/*
 * Passes layout conversion between JSON and XML, and client device lookup, straight to the
 * platform's static WebEditUtil, behind the IWebEditUtil interface so callers can substitute
 * another implementation.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Web;

namespace Aldevel.Framework.Utils
{
    /// <summary>
    ///  Provides an overloadable wrapper for <see cref="WebEditUtil"/>.
    /// </summary>
    public class WebEditUtilWrapper : IWebEditUtil
    {
        #region Public Methods

        public string ConvertJSONLayoutToXML(string p_Json)
        {
            // NotEmpty rejects both null and empty text before any conversion runs.
            p_Json.NotEmpty(() => p_Json);
            return WebEditUtil.ConvertJSONLayoutToXML(p_Json);
        }

        public string ConvertXMLLayoutToJSON(string p_Xml)
        {
            p_Xml.NotEmpty(() => p_Xml);
            return WebEditUtil.ConvertXMLLayoutToJSON(p_Xml);
        }

        public ID GetClientDeviceId()
        {
            return WebEditUtil.GetClientDeviceId();
        }

        #endregion
    }

}
