using System;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.UI.Parameters
{
  /// <summary>
  /// Serializer to convert an image field XML string value to an <see cref="IImageParameter"/>.
  /// </summary>
  /// <remarks>
  /// Image values have the form "&lt;image mediaid="{3A720E67-5DB2-4064-B731-2A6A955B3F17}" mediaurl="/~/media/3A720E675DB24064B7312A6A955B3F17.ashx" />".
  /// </remarks>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ImageParameterSerializer : IImageParameterSerializer
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Deserializes the image field XML string value to an <see cref="IImageParameter"/>.
    /// </summary>
    /// <param name="p_ImageFieldXmlValue">The image field XML string value.</param>
    /// <returns>The deserialized <see cref="IImageParameter"/>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="p_ImageFieldXmlValue"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException"><para><paramref name="p_ImageFieldXmlValue"/> is empty or is not a valid image XML definition.</para></exception>
    public IImageParameter DeserializeFromXmlString(string p_ImageFieldXmlValue)
    {
      s_Logger.TraceEntering("DeserializeFromXmlString");

      // Null or empty input is rejected before parsing, so LoadXml never sees an empty string.
      Precondition.NotEmpty(p_ImageFieldXmlValue, () => p_ImageFieldXmlValue);

      // A null XmlResolver stops the parser from resolving external entities or DTDs while loading
      // the field value.
      var xmlDoc = new XmlDocument { XmlResolver = null };

      try
      {
        xmlDoc.LoadXml(p_ImageFieldXmlValue);
      }
      catch (XmlException ex)
      {
        // Malformed XML is reported as an ArgumentException, keeping the XmlException as the inner
        // exception.
        throw new ArgumentException("p_ImageFieldXmlValue is not a valid image XML definition.", ex);
      }

      var imageParameter = new ImageParameter();

      var documentElement = xmlDoc.DocumentElement;
      if (documentElement != null)
      {
        var mediaId = documentElement.GetAttribute("mediaid");
        // Missing attributes leave the defaults, so HasWidth and HasHeight stay false and
        // ImageProperties falls back to the media item.
        if (!String.IsNullOrEmpty(mediaId))
        {
          imageParameter.MediaId = mediaId;
        }

        var width = documentElement.GetAttribute("width");
        if (!String.IsNullOrEmpty(width))
        {
          int widthInteger;
          // A value such as "100px" fails to parse and is logged, not thrown; the dimension then
          // stays unset.
          if (Int32.TryParse(width, out widthInteger))
          {
            imageParameter.Width = widthInteger;
          }
          else
          {
            s_Logger.Debug("Cannot parse width to integer: '{0}'", width);
          }
        }

        var height = documentElement.GetAttribute("height");
        if (!String.IsNullOrEmpty(height))
        {
          int heightInteger;
          if (Int32.TryParse(height, out heightInteger))
          {
            imageParameter.Height = heightInteger;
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
