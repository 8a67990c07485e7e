namespace Aldevel.CloudPlatformClient.IndexAdministration
{
  /// <summary>
  /// Administration facade over sources, fields and security. The Begin and End methods mark a
  /// period during which resources are cached, so calls made inside that period can reuse results.
  /// Always call End after Begin, and use ClearCachedPeriods to reset the state.
  /// GetCommunicationHashCode changes when the elements it covers are renamed, so comparing it with
  /// a stored value shows whether setup must run again. Its documentation describes a check, but it
  /// returns an int. RefreshSecurityCacheIfEntitiesInError refreshes only when entities are in
  /// error. WaitForEntitiesInSecurityProvider returns false once none remain, so callers can poll
  /// it until then.
  /// </summary>
  public interface ICloudPlatformAdminModule
  {
    /// <summary>
    /// Indicates the beginning of a cached resources period.
    /// </summary>
    void BeginCachedResourcesPeriod();

    /// <summary>
    /// Cleans up the unused resources.
    /// </summary>
    void CleanUpUnusedResources();

    /// <summary>
    /// Clears the cached period i.e. beginning, current, end.
    /// </summary>
    void ClearCachedPeriods();

    /// <summary>
    /// Indicates the ending of a cached resources period.
    /// </summary>
    void EndCachedResourcesPeriod();

    /// <summary>
    /// Determines whether the security provider (with type filter) is present.
    /// </summary>
    /// <param name="p_SecurityProviderName">Name of the security provider.</param>
    /// <param name="p_SecurityProviderType">Type of the security provider.</param>
    /// <returns></returns>
    bool IsSecurityProviderPresent(string p_SecurityProviderName, string p_SecurityProviderType);

    /// <summary>
    /// Determines whether a source is using the security provider
    /// </summary>
    /// <param name="p_SourceName">Source name.</param>
    /// <param name="p_SecurityProviderName">Security provider name.</param>
    /// <returns>
    ///   <c>true</c> if [is security provider present] [the specified p_security provider name]; otherwise, <c>false</c>.
    /// </returns>
    bool IsSourceUsingSecurityProvider(string p_SourceName, string p_SecurityProviderName);

    /// <summary>
    /// Invalidates the setup requirements.
    /// </summary>
    void InvalidateSetupRequirements();
    
    /// <summary>
    /// Loads the field cache for the given index name before field statistics or updates are used.
    /// </summary>
    void InitializeFieldsCache(string p_IndexName);

    /// <summary>
    /// Checks if an update of the hash code is required.
    /// </summary>
    /// <returns>A hash code which will allow determining if a renaming of the critical elements used for computing its value have been renamed.</returns>
    int GetCommunicationHashCode();
    
    /// <summary>
    /// Gets the number of unused fields in Aldevel platform.
    /// </summary>
    /// <returns>
    /// The number of unused fields.
    /// </returns>
    int GetUnusedFieldsCount();

    /// <summary>
    /// Setups the source and the security provider requirements.
    /// </summary>
    void SetupRequirements();

    /// <summary>
    /// Checks with Aldevel that security is properly setup, forcing its update.
    /// </summary>
    void ForceSecurityProviderUpdate();

    /// <summary>
    /// Checks with Aldevel that security is properly setup.
    /// </summary>
    void UpdateSecurityProvider();

    /// <summary>
    /// Refreshes security provider's cache.
    /// </summary>
    void RefreshSecurityCache();

    /// <summary>
    /// Refreshes security provider's cache if security entities in error are found.
    /// </summary>
    void RefreshSecurityCacheIfEntitiesInError(string p_SecurityProviderName);

    /// <summary>
    /// Updates tentacle's security cache entity if out of date.
    /// </summary>
    /// <param name="p_Name">Entity name.</param>
    /// <param name="p_Type">Entity type.</param>
    /// <param name="p_SecurityProviderName">Security provider name.</param>
    void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName);

    /// <summary>
    /// Determines if there are still security entities in error awaiting push resolutions.
    /// </summary>
    /// <returns>
    ///   Returns <c>false</c> if no entities in error are found.
    /// </returns>
    bool WaitForEntitiesInSecurityProvider(string p_SecurityProviderName);
  }
}
