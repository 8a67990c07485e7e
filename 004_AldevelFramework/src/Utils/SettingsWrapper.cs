using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Wrapper class around Sitecore.Configuration.Settings
  /// </summary>
  public class SettingsWrapper : ISettings
  {
    #region ISettings Members

    /// <summary>
    /// Returns the Sitecore.Configuration.Settings.GetBoolSetting value of the wrapped class.
    /// </summary>
    public bool GetBoolSetting(string p_Name, bool p_DefaultValue)
    {
      Precondition.NotNull(p_Name, () => p_Name);

      // The default is returned when the setting is missing, as decided by the Sitecore call.
      return Sitecore.Configuration.Settings.GetBoolSetting(p_Name, p_DefaultValue);
    }

    /// <summary>
    /// Returns the Sitecore.Configuration.Settings.GetIntSetting value of the wrapped class.
    /// </summary>
    public int GetIntSetting(String p_Name, Int32 p_DefaultValue)
    {
      Precondition.NotNull(p_Name, () => p_Name);

      // The default is returned when the setting is missing, as decided by the Sitecore call.
      return Sitecore.Configuration.Settings.GetIntSetting(p_Name, p_DefaultValue);
    }

    /// <summary>
    /// Returns the Sitecore.Configuration.Settings.GetSetting value of the wrapped class.
    /// </summary>
    public string GetSetting(String p_Name, String p_DefaultValue)
    {
      Precondition.NotNull(p_Name, () => p_Name);

      // The default is returned when the setting is missing, as decided by the Sitecore call.
      return Sitecore.Configuration.Settings.GetSetting(p_Name, p_DefaultValue);
    }

    #endregion
  }
}
