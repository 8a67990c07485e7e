namespace Aldevel.SearchProvider.Utils.SecurityProviderConversion
{
  /// <summary>
  /// The conversion steps enum.
  /// </summary>
  public enum SecurityProviderConversionStep
  {
    /// <summary>
    /// No index swap is in progress, and the Sitecore 2 security provider is in use.
    /// This is the initial step.
    /// </summary>
    OnlyUsingSitecore2SecurityProvider,

    /// <summary>
    /// Index swap is in progress, the expanded permissions security provider was created in the target index.
    /// </summary>
    ExpandedPermissionsSecurityProviderCreated,

    /// <summary>
    /// Permissions pushed.
    /// </summary>
    ExpandedPermissionsPushed,

    /// <summary>
    /// Source swap is ready to be performed.
    /// </summary>
    SourceSwapAuthorized,

    /// <summary>
    /// Source swap was performed.
    /// </summary>
    SourceSwappedForExpandedPermissionsSecurityProvider,

    /// <summary>
    /// Rebuild was performed and is now complete.
    /// </summary>
    RebuildCompleted,

    /// <summary>
    /// Source swap was performed and rebuild is completed.
    /// </summary>
    OnlyUsingExpandedPermissionsSecurityProvider
  }
}
