// Stand-in for the host's Sitecore.Analytics.Configuration.AnalyticsSettings: whether analytics is on, from the host setting Analytics.Enabled.
using Sitecore.Configuration;

namespace Sitecore.Analytics.Configuration
{
  public static class AnalyticsSettings
  {
    public static bool Enabled => Settings.GetBoolSetting("Analytics.Enabled", true);
  }
}
