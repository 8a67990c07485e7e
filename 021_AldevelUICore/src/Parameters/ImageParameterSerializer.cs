/*
 * Turns an image field's XML string into an ImageParameter by reading the mediaid, width and
 * height attributes of the root element. Malformed XML is reported as an ArgumentException. A
 * missing attribute or a dimension that is not an integer is tolerated and simply left unset, so
 * the result then reports no such dimension and its getter returns 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.UI.Core.Parameters
{
    public class ImageParameterSerializer : IImageParameterSerializer
    {
        private static readonly ILogger s_Logger =
            AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IImageParameter DeserializeFromXmlString(string p_ImageFieldXmlValue)
        {
            s_Logger.TraceEntering("DeserializeFromXmlString");
            Precondition.NotEmpty(p_ImageFieldXmlValue, () => p_ImageFieldXmlValue);

            var imageFieldValue = new XmlDocument();
            try
            {
                imageFieldValue.LoadXml(p_ImageFieldXmlValue);
            }
            catch (XmlException e)
            {
                // The XmlException is kept as the inner exception, so callers need to catch only
                // ArgumentException for bad input.
                throw new ArgumentException("p_ImageFieldXmlValue is not a valid image XML definition.", e);
            }

            var imageParameter = new ImageParameter();
            XmlElement image = imageFieldValue.DocumentElement;
            // GetAttribute returns an empty string for an absent attribute, and the IsNullOrEmpty
            // checks below treat that as not provided.
            if (image != null)
            {
                string mediaId = image.GetAttribute("mediaid");
                if (!string.IsNullOrEmpty(mediaId))
                {
                    imageParameter.MediaId = mediaId;
                }

                string width = image.GetAttribute("width");
                if (!string.IsNullOrEmpty(width))
                {
                    int itemWidth;
                    if (int.TryParse(width, out itemWidth))
                    {
                        // The setter clamps negative values, so width="-10" yields Width 0 while
                        // HasWidth is still true.
                        imageParameter.Width = itemWidth;
                    }
                    else
                    {
                        // A value such as "100px" fails TryParse. It is only logged, and HasWidth
                        // stays false.
                        s_Logger.Debug("Cannot parse width to integer: '{0}'", width);
                    }
                }

                string height = image.GetAttribute("height");
                if (!string.IsNullOrEmpty(height))
                {
                    int itemHeight;
                    if (int.TryParse(height, out itemHeight))
                    {
                        imageParameter.Height = itemHeight;
                    }
                    else
                    {
                        s_Logger.Debug("Cannot parse height to integer: '{0}'", height);
                    }
                }
            }

            s_Logger.TraceExiting("DeserializeFromXmlString");
            return imageParameter;
        }
    }
}
