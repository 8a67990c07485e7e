using System;

namespace Aldevel.UI.Parameters
{
  /// <summary>
  /// Interface which holds method for serializing and deserializing images parameters.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IImageParameterSerializer
  {
    /// <summary>
    /// Deserializes an image parameter from a XML string value.
    /// </summary>
    /// <param name="p_ImageFieldXmlValue">The image field XML value to deserialize from.</param>
    /// <returns>The deserialized image field.</returns>
    IImageParameter DeserializeFromXmlString(string p_ImageFieldXmlValue);
  }
}
