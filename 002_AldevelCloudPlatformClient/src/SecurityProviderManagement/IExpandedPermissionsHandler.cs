namespace Aldevel.CloudPlatformClient.SecurityProviderManagement
{
  /// <summary>
  /// Handles expanded permissions for one named provider. Entities are keyed by name and type. If
  /// ShouldReactivateDisabledSecurityEntitiesOnRebuild is true, callers run
  /// ReactivateDisabledSecurityEntities during a rebuild. Use IsIndexPermissionsEnabled to check
  /// before pushing expansions. DeleteAllSecurityEntities removes every entity in this provider.
  /// </summary>
  public interface IExpandedPermissionsHandler
  {
    /// <summary>
    /// Gets the name of the security provider.
    /// </summary>
    /// <value>
    /// The name of the security provider.
    /// </value>
    string SecurityProviderName { get; }

    /// <summary>
    /// Gets a value indicating whether [should reactivate disabled security entities on rebuild].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [should reactivate disabled security entities on rebuild]; otherwise, <c>false</c>.
    /// </value>
    bool ShouldReactivateDisabledSecurityEntitiesOnRebuild { get; }

    /// <summary>
    /// Verifies if index permissions are enabled.
    /// </summary>
    /// <returns></returns>
    bool IsIndexPermissionsEnabled();

    /// <summary>
    /// Deletes all the security entities.
    /// </summary>
    void DeleteAllSecurityEntities();

    /// <summary>
    /// Deletes the security entity.
    /// </summary>
    /// <param name="p_EntityName">Name of the entity.</param>
    /// <param name="p_EntityType">Type of the entity.</param>
    void DeleteSecurityEntity(string p_EntityName, string p_EntityType);

    /// <summary>
    /// Pushes all the security entity expansions.
    /// </summary>
    void PushAllSecurityEntityExpansions();

    /// <summary>
    /// Pushes the security entity expansion.
    /// </summary>
    /// <param name="p_EntityName">Name of the entity.</param>
    /// <param name="p_EntityType">Type of the entity.</param>
    void PushSecurityEntityExpansion(string p_EntityName, string p_EntityType);

    /// <summary>
    /// Reactivates all the disabled security entities.
    /// </summary>
    void ReactivateDisabledSecurityEntities();
  }
}
