/*
 * Exposes the enabled flag read directly from Sitecore's own analytics configuration on each
 * access.
 */
namespace Aldevel.Analytics
{
  public class AnalyticsSettings : IAnalyticsSettings
  {
    public bool Enabled
    {
      get { return Sitecore.Analytics.Configuration.AnalyticsSettings.Enabled; }
    }
  }
}
