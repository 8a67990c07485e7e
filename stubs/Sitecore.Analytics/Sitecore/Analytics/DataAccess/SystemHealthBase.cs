// Stand-in for the host's Sitecore.Analytics.DataAccess.SystemHealthBase: the analytics storage health; nothing here reads it.
namespace Sitecore.Analytics.DataAccess
{
  public abstract class SystemHealthBase
  {
  }
}
