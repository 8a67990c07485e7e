namespace Aldevel.CloudPlatformClient.SourceManagement
{
  /// <summary>
  /// Checks sources against a security provider and updates them. UpdateSource adds missing mapping
  /// values; it is expected to run when IsSourceOutdated returns true. DeleteSource also removes
  /// the source's mappings, so there is no need to remove them separately first.
  /// </summary>
  public interface ICloudPlatformSourceHandler
  {
    /// <summary>
    /// Determines whether the source is outdated by comparing it with the security provider
    /// </summary>
    /// <param name="p_SourceName">Source name.</param>
    /// <param name="p_SecurityProviderName">Security provider name.</param>
    /// <returns>
    ///   <c>true</c> if [is source outdated] [the specified p_source name]; otherwise, <c>false</c>.
    /// </returns>
    bool IsSourceOutdated(string p_SourceName, string p_SecurityProviderName);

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
    /// Updates the source by adding the missing mapping values
    /// </summary>
    /// <param name="p_SourceName">Source name.</param>
    /// <param name="p_SecurityProviderName">Security provider name.</param>
    void UpdateSource(string p_SourceName, string p_SecurityProviderName);
    
    /// <summary>
    /// Deletes Cloud Source. Associated mappings will be removed automatically.
    /// </summary>
    /// <param name="p_SourceName">Source name.</param>
    void DeleteSource(string p_SourceName);
  }
}
