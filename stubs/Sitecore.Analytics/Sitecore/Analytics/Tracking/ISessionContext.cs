// Stand-in for the host's Sitecore.Analytics.Tracking.ISessionContext: the session's context; nothing here reads it.
namespace Sitecore.Analytics.Tracking
{
  public interface ISessionContext
  {
  }
}
