// Stand-in for the host's Sitecore.Analytics.Configuration.AnalyticsSettings: whether analytics is on, from the host setting Xdb.Enabled (the name the plug-in reads too).
using Sitecore.Configuration;

namespace Sitecore.Analytics.Configuration
{
  public static class AnalyticsSettings
  {
    public static bool Enabled => Settings.GetBoolSetting("Xdb.Enabled", false);
  }
}
