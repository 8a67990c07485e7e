namespace Aldevel.CloudPlatformClient.SecurityProviderManagement
{
  /// <summary>
  /// Manages security providers. The Force variant updates even when nothing looks out of date.
  /// WaitForEntitiesInSecurityProvider returns false when no entities are in error, which means the
  /// caller can stop waiting.
  /// </summary>
  public interface ICloudPlatformSecurityProviderHandler
  {
    /// <summary>
    /// Cleans up security providers that are not used by the sources
    /// </summary>
    void CleanUpUnusedSecurityProviders();

    /// <summary>
    /// Determines whether the security provider (with type filter) is present.
    /// </summary>
    /// <param name="p_SecurityProviderName">Name of the security provider.</param>
    /// <param name="p_SecurityProviderType">Type of the security provider.</param>
    /// <returns></returns>
    bool IsSecurityProviderPresent(string p_SecurityProviderName, string p_SecurityProviderType);

    /// <summary>
    /// Checks with Aldevel that security is properly setup, forcing its update.
    /// </summary>
    void ForceUpdateSecurityProvider(string p_SecurityProviderName);

    /// <summary>
    /// Setups the security provider requirements.
    /// </summary>
    void UpdateSecurityProvider(string p_SecurityProviderName);

    /// <summary>
    /// Determines if there are still security entities in error awaiting push resolutions.
    /// </summary>
    /// <param name="p_SecurityProviderName">The security provider name.</param>
    /// <returns>
    ///   Returns <c>false</c> if no entities in error are found.
    /// </returns>
    bool WaitForEntitiesInSecurityProvider(string p_SecurityProviderName);
  }
}
