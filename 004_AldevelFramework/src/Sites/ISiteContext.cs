/*
 * Wraps a Sitecore SiteContext, exposing its name, its content and main databases as wrappers, its
 * virtual folder and scheme, and both forms of the target host name.
 */
using Aldevel.Framework.Databases;
using Sitecore.Sites;

namespace Aldevel.Framework.Sites
{
  public interface ISiteContext
  {
    IDatabaseWrapper ContentDatabase { get; }

    IDatabaseWrapper Database { get; }

    string Name { get; }

    SiteContext SiteContext { get; }

    string VirtualFolder { get; }

    string Scheme { get; }

    string TargetHostName { get; }

    string FullTargetHostName { get; }
  }
}
