/*
 * Wraps a role, exposing its name and the underlying Sitecore Role object.
 */
using Sitecore.Security.Accounts;

namespace Aldevel.Framework.Security
{
  public interface IRole
  {
    string Name { get; }

    Role SitecoreRole { get; }
  }
}
