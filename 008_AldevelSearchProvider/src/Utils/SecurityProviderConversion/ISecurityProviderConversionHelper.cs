using Aldevel.Framework.Configuration;

namespace Aldevel.SearchProvider.Utils.SecurityProviderConversion
{
  /// <summary>
  /// Implements the logic for the <see cref="SecurityProviderUtilityBase"/> utility class.
  /// Handles the steps conversion logic.
  /// </summary>
  public interface ISecurityProviderConversionHelper
  {
    /// <summary>
    /// Determines whether the permissions should be pushed on rebuild.
    /// </summary>
    /// <returns><c>true</c> if the permissions should be pushed on rebuild; otherwise, <c>false</c>.</returns>
    bool CanPushPermissionsOnRebuild();

    /// <summary>
    /// Determines whether rebuild is completed and expanded security provider is in use.
    /// </summary>
    /// <returns><c>true</c> if rebuild is completed and expanded security provider is in use; otherwise, <c>false</c>.</returns>
    bool IsConversionFinished();

    /// <summary>
    /// Determines whether expanded permissions from index are pushed and ready to authorize the source swap.
    /// </summary>
    /// <returns><c>true</c> i expanded permissions from index are pushed and ready to authorize the source swap; otherwise, <c>false</c>.</returns>
    bool IsReadyToAuthorizeSwap();

    /// <summary>
    /// Determines whether source swap was authorized.
    /// </summary>
    /// <returns><c>true</c> if source swap was authorized; otherwise, <c>false</c>.</returns>
    bool IsSwapAuthorized();

    /// <summary>
    /// Determines if the conversion process has been started.
    /// </summary>
    /// <returns><c>true</c> if a conversion process is in progress, false otherwise.</returns>
    bool IsInConversionProcess();

    /// <summary>
    /// Determines if the permissions are enabled in the index.
    /// </summary>
    /// <returns><c>true</c> if is index permissions enabled, otherwise <c>false</c>.</returns>
    bool IsIndexPermissionsEnabled();

    /// <summary>
    /// Determines whether rebuild is completed and ready for 3rd step of index swap.
    /// </summary>
    /// <returns><c>true</c> if rebuild completed and ready for 3rd step of index swap; otherwise, <c>false</c>.</returns>
    bool IsRebuildAfterSwapCompleted();

    /// <summary>
    /// Determines whether source is currently swapped or not cloud.
    /// </summary>
    /// <returns><c>true</c> if source is currently swapped or not cloud; otherwise, <c>false</c>.</returns>
    bool IsSourceSwappedOrNotCloud();

    /// <summary>
    /// Resolves the name of the security provider for the index.
    /// </summary>
    /// <param name="p_IndexNamesBuilder">The index names builder.</param>
    /// <returns>The name of the security provider.</returns>
    string ResolveSecurityProviderName(IIndexNamesBuilder p_IndexNamesBuilder);

    /// <summary>
    /// Sets the expanded permissions security provider created.
    /// </summary>
    void SetExpandedPermissionsSecurityProviderCreated();

    /// <summary>
    /// Sets the expanded permissions were pushed.
    /// </summary>
    void SetExpandedPermissionsPushed();

    /// <summary>
    /// Sets the source swapped for expanded permissions security provider.
    /// </summary>
    void SetSourceSwappedForExpandedPermissionsSecurityProvider();

    /// <summary>
    /// Sets the swap has been authorised.
    /// </summary>
    void SetSwapAuthorized();

    /// <summary>
    /// Sets the conversion has been fully completed.
    /// </summary>
    void SetConversionCompleted();

    /// <summary>
    /// Sets the rebuild to the index is completed.
    /// </summary>
    void SetRebuildCompleted();

    /// <summary>
    /// Determines whether the ACL's should be added for the expanded security provider.
    /// </summary>
    /// <returns><c>true</c> if the ACL's should be added for the expanded security provider; otherwise, <c>false</c>.</returns>
    bool ShouldAddExpandedPermissionsSecurityProviderIdentities();

    /// <summary>
    /// Validates if current step is coherent.
    /// When converting, we must ensure that the conversion helper is not out of sync
    /// (by example, the source uses Sitecore2 security provider but helper says Expanded security provider is used)
    /// </summary>
    void ValidateCurrentStep();
  }
}
