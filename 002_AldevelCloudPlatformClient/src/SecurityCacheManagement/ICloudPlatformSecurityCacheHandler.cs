namespace Aldevel.CloudPlatformClient.SecurityCacheManagement
{
  /// <summary>
  /// Refreshes the security cache, or updates a single entity in it. An entity is identified by its
  /// name, its type and its provider together.
  /// </summary>
  public interface ICloudPlatformSecurityCacheHandler
  {
    /// <summary>
    /// Refreshes the security cache.
    /// </summary>
    void RefreshSecurityCache();

    /// <summary>
    /// Updates the security cache entity.
    /// </summary>
    /// <param name="p_Name">The name.</param>
    /// <param name="p_Type">The type.</param>
    /// <param name="p_SecurityProviderName">Name of the security provider.</param>
    void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName);
  }
}
