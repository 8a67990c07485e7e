/*
 * Manages expanded permissions for security entities, each named by a name string and a type
 * string, and can update or delete one entity or all of them and trigger a rebuild.
 */
using Aldevel.AbstractLayer.Security;
using System;

namespace Aldevel.SearchProvider.Security
{
  public interface IExpandedPermissionsManager
  {
    void ClearIdentityExistenceCache();

    void DeleteAllEntities();

    void DeleteEntity(
      String p_EntityName,
      String p_EntityType);
 
    void EnsureInitialRebuild();
 
    /// <summary>
    /// Unlike EnsureInitialRebuild, this variant returns void rather than a task, so callers cannot
    /// await its completion.
    /// </summary>
    void EnsureInitialRebuildAsync();
 
    void ResetLastRebuildDate();
 
    void UpdateAllEntities();
 
    void UpdateEntity(
      String p_EntityName,
      String p_EntityType);
  }
}
