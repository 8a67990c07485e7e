// Stand-in for the host's Sitecore.Analytics.Tracking.TrackerSamplingBase: the tracker's sampling policy; the stand-in samples every visit, so it has none.
namespace Sitecore.Analytics.Tracking
{
  public abstract class TrackerSamplingBase
  {
  }
}
