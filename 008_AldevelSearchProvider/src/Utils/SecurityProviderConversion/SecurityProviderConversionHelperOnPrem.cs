using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;

namespace Aldevel.SearchProvider.Utils.SecurityProviderConversion
{
  /// <summary>
  /// Wraps logic of implementation for On-Premise index.
  /// </summary>
  public class SecurityProviderConversionHelperOnPrem : ISecurityProviderConversionHelper
  {
    private readonly IProviderIndex m_ProviderIndex;

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityProviderConversionHelperOnPrem"/> class.
    /// </summary>
    /// <param name="p_ProviderIndex">The provider index for which we validate the conversion step.</param>
    public SecurityProviderConversionHelperOnPrem(IProviderIndex p_ProviderIndex)
    {
      Precondition.NotNull(p_ProviderIndex, () => p_ProviderIndex);

      m_ProviderIndex = p_ProviderIndex;
    }
    #region Public methods

    /// <summary>
    /// Determines whether the permissions should be pushed on rebuild.
    /// </summary>
    /// <returns><c>true</c> if the permissions should be pushed on rebuild; otherwise, <c>false</c>.</returns>
    public bool CanPushPermissionsOnRebuild()
    {
      // On-premises indexes never convert, so every conversion query reports false and every
      // setter is a no-op.
      return false;
    }

    /// <summary>
    /// Determines whether source swap is authorized.
    /// </summary>
    /// <returns><c>true</c> if source swap authorized; otherwise, <c>false</c>.</returns>
    public bool IsSwapAuthorized()
    {
      return false;
    }

    /// <summary>
    /// Determines if the conversion process has been started.
    /// </summary>
    /// <returns><c>true</c> if a conversion process is in progress, false otherwise.</returns>
    public bool IsInConversionProcess()
    {
      return false;
    }

    /// <summary>
    /// Determines wether permissions are indexed in this on-prem index.
    /// </summary>
    /// <returns><c>true</c> if permissions are indexed in this on-prem index.</returns>
    public bool IsIndexPermissionsEnabled()
    {
      var indexConfiguration = m_ProviderIndex as IProviderIndexBase;
      var indexCloudConfiguration = indexConfiguration?.Configuration as AldevelIndexConfiguration;

      // Same rule as the cloud helper: with no Aldevel index configuration, permissions count as
      // enabled.
      return indexCloudConfiguration == null || indexCloudConfiguration.SecurityConfiguration.IndexPermissions;
    }

    /// <summary>
    /// Determines whether rebuild is completed and ready for 3rd step of index swap.
    /// </summary>
    /// <returns><c>true</c> if rebuild completed and ready for 3rd step of index swap; otherwise, <c>false</c>.</returns>
    public bool IsRebuildAfterSwapCompleted()
    {
      return false;
    }

    /// <summary>
    /// Determines whether rebuild is completed and expanded security provider is in use.
    /// </summary>
    /// <returns><c>true</c> if rebuild is completed and expanded security provider is in use; otherwise, <c>false</c>.</returns>
    public bool IsConversionFinished()
    {
      return false;
    }

    /// <summary>
    /// Determines whether expanded permissions from index are pushed and ready to authorize the source swap.
    /// </summary>
    /// <returns><c>true</c> i expanded permissions from index are pushed and ready to authorize the source swap; otherwise, <c>false</c>.</returns>
    public bool IsReadyToAuthorizeSwap()
    {
      return false;
    }

    /// <summary>
    /// Determines whether source swap is currently authorized or not cloud.
    /// </summary>
    /// <returns><c>true</c> if source is currently swapped or not cloud; otherwise, <c>false</c>.</returns>
    public bool IsSourceSwappedOrNotCloud()
    {
      // Reported as true so callers that wait for the swap are never blocked on an on-premises
      // index.
      return true;
    }

    /// <summary>
    /// Resolves the name of the security provider for the index.
    /// </summary>
    /// <param name="p_IndexNamesBuilder">The index names builder.</param>
    /// <returns>The name of the security provider.</returns>
    public string ResolveSecurityProviderName(IIndexNamesBuilder p_IndexNamesBuilder)
    {
      Precondition.NotNull(p_IndexNamesBuilder, () => p_IndexNamesBuilder);

      // Always the original provider name; on-premises indexes never switch to the cloud provider
      // name.
      return p_IndexNamesBuilder.BuildSecurityProviderName();
    }

    /// <summary>
    /// Sets the expanded permissions security provider created.
    /// </summary>
    public void SetExpandedPermissionsSecurityProviderCreated()
    {
    }

    /// <summary>
    /// Sets the expanded permissions were pushed.
    /// </summary>
    public void SetExpandedPermissionsPushed()
    {
    }

    /// <summary>
    /// Sets the source swapped for expanded permissions security provider.
    /// </summary>
    public void SetSourceSwappedForExpandedPermissionsSecurityProvider()
    {
    }

    /// <summary>
    /// Sets the swap has been authorised.
    /// </summary>
    public void SetSwapAuthorized()
    {
    }

    /// <summary>
    /// Sets the conversion has been fully completed.
    /// </summary>
    public void SetConversionCompleted()
    {
    }

    /// <summary>
    /// Sets the rebuild to the index is completed.
    /// </summary>
    public void SetRebuildCompleted()
    {
    }

    /// <summary>
    /// Determines whether the ACL's should be added for the expanded security provider.
    /// </summary>
    /// <returns><c>true</c> if the ACL's should be added for the expanded security provider; otherwise, <c>false</c>.</returns>
    public bool ShouldAddExpandedPermissionsSecurityProviderIdentities()
    {
      return false;
    }

    /// <summary>
    /// Validates if current step is coherent.
    /// When converting, we must ensure that the conversion helper is not out of sync
    /// (by example, the source uses Sitecore2 security provider but helper says Expanded security provider is used)
    /// </summary>
    public void ValidateCurrentStep()
    {
    }
    #endregion
  }
}
