/*
 * Turns the URL-style parameter string of Sitecore RenderingSettings into a parameter view once,
 * at construction.
 */
using System.Collections.Generic;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

using Sitecore.Layouts;

namespace Aldevel.Framework.Renderings
{
  public class RenderingSettingsWrapper : IRenderingSettings
  {
    public IRenderingParameters Parameters { get; private set; }

    public RenderingSettingsWrapper(RenderingSettings p_RenderingSettings, WebUtilWrapper p_WebUtilWrapper)
    {
      Precondition.NotNull(p_RenderingSettings, () => p_RenderingSettings);
      Precondition.NotNull(p_WebUtilWrapper, () => p_WebUtilWrapper);

      // Parsing happens only here, so later changes to the settings' Parameters string are not
      // seen through this wrapper.
      Parameters = GetParameters(p_RenderingSettings, p_WebUtilWrapper);
    }

    private IRenderingParameters GetParameters(RenderingSettings p_RenderingSettings, WebUtilWrapper p_WebUtilWrapper)
    {
      // A null or empty string gives an empty dictionary without calling the parser, so lookups
      // then return empty strings.
      var _Parameters = string.IsNullOrEmpty(p_RenderingSettings.Parameters)
                          ? new Dictionary<string, string>()
                          : p_WebUtilWrapper.ParseUrlParameters(p_RenderingSettings.Parameters);

      return new DictionaryParametersWrapper(_Parameters);
    }
  }
}
