/*
 * Marked Obsolete, so every use raises a compiler warning; it refreshes a security cache or
 * updates one user, role or typed entity.
 */
using System;

namespace Aldevel.SearchProvider.Security
{
  [Obsolete("Security cache refreshes and updates are no longer needed.")]
  public interface ISecurityCacheUpdater
  {
    void RefreshCache();

    void UpdateEntity(
      String p_EntityName,
      String p_EntityType);

    void UpdateUser(String p_Username);

    void UpdateRole(string p_RoleName);
  }
}
