using System;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Utils.SecurityProviderConversion
{
  /// <summary>
  /// Sets and gets the conversion steps for the security provider.
  /// </summary>
  public class SecurityProviderConversionHelperCloud : ISecurityProviderConversionHelper
  {
    /// <summary>
    /// Logger shared by every instance; each entry names the index, so output from different
    /// indexes can be told apart.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IProviderIndex m_ProviderIndex;

    private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;

    private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityProviderConversionHelperCloud"/> class.
    /// </summary>
    /// <param name="p_ProviderIndex">The provider index for which we validate the conversion step.</param>
    public SecurityProviderConversionHelperCloud(IProviderIndex p_ProviderIndex)
      : this(p_ProviderIndex, new IndexDatabasePropertiesFactory())
    {
    }

    internal SecurityProviderConversionHelperCloud(IProviderIndex p_ProviderIndex, IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory)
    {
      Precondition.NotNull(p_ProviderIndex, () => p_ProviderIndex);
      Precondition.NotNull(p_IndexDatabasePropertiesFactory, () => p_IndexDatabasePropertiesFactory);

      m_ProviderIndex = p_ProviderIndex;

      m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;
      // The properties wrapper is built once from the index property store, so every later step
      // read and write goes through the same store the index carries.
      m_IndexDatabaseProperties = m_IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(m_ProviderIndex.PropertyStore);
    }

    #region Public methods

    /// <summary>
    /// Determines whether the permissions should be pushed on rebuild.
    /// </summary>
    /// <returns><c>true</c> if the permissions should be pushed on rebuild; otherwise, <c>false</c>.</returns>
    public bool CanPushPermissionsOnRebuild()
    {
      // Permissions are pushed on rebuild only once the source has been swapped, i.e. in the last
      // three steps of the sequence.
      return IsCurrentStepAfterSourceSwap();
    }

    /// <summary>
    /// Determines whether rebuild is completed and expanded security provider is in use.
    /// </summary>
    /// <returns><c>true</c> if rebuild is completed and expanded security provider is in use; otherwise, <c>false</c>.</returns>
    public bool IsConversionFinished()
    {
      return GetCurrentStep() == SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider;
    }

    /// <summary>
    /// Determines whether expanded permissions from index are pushed and ready to authorize the source swap.
    /// </summary>
    /// <returns><c>true</c> i expanded permissions from index are pushed and ready to authorize the source swap; otherwise, <c>false</c>.</returns>
    public bool IsReadyToAuthorizeSwap()
    {
      return GetCurrentStep() == SecurityProviderConversionStep.ExpandedPermissionsPushed;
    }

    /// <summary>
    /// Determines whether source swap was authorized.
    /// </summary>
    /// <returns><c>true</c> if source swap was authorized; otherwise, <c>false</c>.</returns>
    public bool IsSwapAuthorized()
    {
      return GetCurrentStep() == SecurityProviderConversionStep.SourceSwapAuthorized;
    }

    /// <summary>
    /// Determines if the conversion process has been started.
    /// </summary>
    /// <returns><c>true</c> if a conversion process is in progress, false otherwise.</returns>
    public bool IsInConversionProcess()
    {
      SecurityProviderConversionStep step = GetCurrentStep();
      // The two end states count as "not converting"; every step in between, from provider created
      // to rebuild completed, counts as in progress.
      return step != SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider &&
        step != SecurityProviderConversionStep.OnlyUsingSitecore2SecurityProvider;
    }

    /// <summary>
    /// Determines wether permissions are indexed in this cloud index.
    /// </summary>
    /// <returns><c>true</c> if permissions are indexed in this cloud index.</returns>
    public bool IsIndexPermissionsEnabled()
    {
      var indexConfiguration = m_ProviderIndex as IProviderIndexBase;
      var indexCloudConfiguration = indexConfiguration?.Configuration as AldevelIndexConfiguration;

      // With no Aldevel index configuration available, permissions are treated as enabled by
      // default.
      return indexCloudConfiguration == null || indexCloudConfiguration.SecurityConfiguration.IndexPermissions;
    }

    /// <summary>
    /// Determines whether rebuild is completed and ready for 3rd step of index swap.
    /// </summary>
    /// <returns><c>true</c> if rebuild completed and ready for 3rd step of index swap; otherwise, <c>false</c>.</returns>
    public bool IsRebuildAfterSwapCompleted()
    {
      return GetCurrentStep() == SecurityProviderConversionStep.RebuildCompleted;
    }

    /// <summary>
    /// Determines whether source is currently swapped or not cloud.
    /// </summary>
    /// <returns><c>true</c> if source is currently swapped or not cloud; otherwise, <c>false</c>.</returns>
    public bool IsSourceSwappedOrNotCloud()
    {
      return IsCurrentStepAfterSourceSwap();
    }

    /// <summary>
    /// Resolves the name of the security provider for the index.
    /// </summary>
    /// <param name="p_IndexNamesBuilder">The index names builder.</param>
    /// <returns>The name of the security provider.</returns>
    public string ResolveSecurityProviderName(IIndexNamesBuilder p_IndexNamesBuilder)
    {
      // The cloud provider name is used as soon as the swap is authorized, one step before the
      // swap itself is recorded.
      if (!UseExpandedPermissionsSecurityProviderInSource())
      {
        return p_IndexNamesBuilder.BuildSecurityProviderName();
      }

      return p_IndexNamesBuilder.BuildCloudSecurityProviderName();
    }

    /// <summary>
    /// Sets the expanded permissions security provider created.
    /// </summary>
    public void SetExpandedPermissionsSecurityProviderCreated()
    {
      // Each setter advances only from the steps listed in its guard; calling it from any other
      // step leaves the stored step unchanged, so repeated or out-of-order calls are harmless.
      if (GetCurrentStep() == SecurityProviderConversionStep.OnlyUsingSitecore2SecurityProvider)
      {
        SetCurrentStep(SecurityProviderConversionStep.ExpandedPermissionsSecurityProviderCreated);
      }
    }

    /// <summary>
    /// Sets the expanded permissions were pushed.
    /// </summary>
    public void SetExpandedPermissionsPushed()
    {
      SecurityProviderConversionStep step = GetCurrentStep();
      if (step == SecurityProviderConversionStep.OnlyUsingSitecore2SecurityProvider || 
        step == SecurityProviderConversionStep.ExpandedPermissionsSecurityProviderCreated)
      {
        SetCurrentStep(SecurityProviderConversionStep.ExpandedPermissionsPushed);
      }
    }

    /// <summary>
    /// Sets the source swapped for expanded permissions security provider.
    /// </summary>
    public void SetSourceSwappedForExpandedPermissionsSecurityProvider()
    {
      if (GetCurrentStep() == SecurityProviderConversionStep.SourceSwapAuthorized)
      {
        SetCurrentStep(SecurityProviderConversionStep.SourceSwappedForExpandedPermissionsSecurityProvider);
      }
    }

    /// <summary>
    /// Sets the swap has been authorised.
    /// </summary>
    public void SetSwapAuthorized()
    {
      SecurityProviderConversionStep step = GetCurrentStep();
      // Authorization may skip ahead from the first three steps, so a swap can be authorized even
      // if creation or push was never recorded.
      if (step == SecurityProviderConversionStep.OnlyUsingSitecore2SecurityProvider || 
        step == SecurityProviderConversionStep.ExpandedPermissionsSecurityProviderCreated ||
        step == SecurityProviderConversionStep.ExpandedPermissionsPushed)
      {
        SetCurrentStep(SecurityProviderConversionStep.SourceSwapAuthorized);
      }
    }

    /// <summary>
    /// Sets the conversion has been fully completed.
    /// </summary>
    public void SetConversionCompleted()
    {
      if (GetCurrentStep() == SecurityProviderConversionStep.RebuildCompleted)
      {
        SetCurrentStep(SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider);
      }
    }

    /// <summary>
    /// Sets the rebuild to the index is completed.
    /// </summary>
    public void SetRebuildCompleted()
    {
      if (GetCurrentStep() == SecurityProviderConversionStep.SourceSwappedForExpandedPermissionsSecurityProvider)
      {
        SetCurrentStep(SecurityProviderConversionStep.RebuildCompleted);
      }
    }

    /// <summary>
    /// Determines whether the ACL's should be added for the expanded security provider.
    /// </summary>
    /// <returns><c>true</c> if the ACL's should be added for the expanded security provider; otherwise, <c>false</c>.</returns>
    public bool ShouldAddExpandedPermissionsSecurityProviderIdentities()
    {
      SecurityProviderConversionStep step = GetCurrentStep();
      // Identities for the expanded provider are added during every intermediate step, so both
      // providers stay fed until the conversion ends.
      return step != SecurityProviderConversionStep.OnlyUsingSitecore2SecurityProvider && step != SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider;
    }

    /// <summary>
    /// Validates if current step is coherent.
    /// When converting, we must ensure that the conversion helper is not out of sync
    /// (by example, the source uses Sitecore2 security provider but helper says Expanded security provider is used)
    /// </summary>
    public void ValidateCurrentStep()
    {
      // Coherence is checked first, so the step that gets logged is the one corrected against the
      // live provider state.
      SecurityProviderConversionStep step = ValidateCurrentStepIsCoherent();

      if (step != SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider)
      {
        s_Logger.Info("Security Provider conversion is not finished for the index \"{0}\". It is currently at the step \"{1}\"", m_ProviderIndex.Name, step.ToString());
      }
    }

    #endregion

    #region Private methods

    private bool IsCurrentStepAfterSourceSwap()
    {
      SecurityProviderConversionStep step = GetCurrentStep();
      return step == SecurityProviderConversionStep.SourceSwappedForExpandedPermissionsSecurityProvider ||
        step == SecurityProviderConversionStep.RebuildCompleted ||
        step == SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider;
    }

    private bool UseExpandedPermissionsSecurityProviderInSource()
    {
      SecurityProviderConversionStep step = GetCurrentStep();
      return step == SecurityProviderConversionStep.SourceSwapAuthorized ||
        step == SecurityProviderConversionStep.SourceSwappedForExpandedPermissionsSecurityProvider ||
        step == SecurityProviderConversionStep.RebuildCompleted ||
        step == SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider;
    }

    /// <summary>
    /// Reading the step may also write it: a missing or unparsable stored value is replaced by the
    /// initial step and saved.
    /// </summary>
    private SecurityProviderConversionStep GetCurrentStep()
    {
      SecurityProviderConversionStep securityProviderConversionStep;
      if (!TryGetStepFromIndexDatabaseProperties(out securityProviderConversionStep))
      {
        securityProviderConversionStep = SetInitialStep();
      }

      return securityProviderConversionStep;
    }

    private void SetCurrentStep(SecurityProviderConversionStep p_CurrentStep)
    {
      s_Logger.Info("Security Provider conversion step set to \"{0}\" for the index \"{1}\".", p_CurrentStep.ToString(), m_ProviderIndex.Name);

      // Stored as the enum name; reading parses it case-insensitively, so a stored
      // "rebuildcompleted" still matches.
      m_IndexDatabaseProperties.SetStringValue("securityProviderConversionStep", p_CurrentStep.ToString());
    }

    /// <summary>
    /// With no stored step, an index that still has the Sitecore provider starts at the first step;
    /// otherwise it is assumed to be fully converted already.
    /// </summary>
    private SecurityProviderConversionStep SetInitialStep()
    {
      SecurityProviderConversionStep securityProviderConversionStep = SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider;

      if (IsSitecore2SecurityProviderPresent())
      {
        securityProviderConversionStep = SecurityProviderConversionStep.OnlyUsingSitecore2SecurityProvider;
      }

      SetCurrentStep(securityProviderConversionStep);

      return securityProviderConversionStep;
    }

    private bool TryGetStepFromIndexDatabaseProperties(out SecurityProviderConversionStep p_Step)
    {
      string value = m_IndexDatabaseProperties.GetStringValue("securityProviderConversionStep");

      // A null, empty or unknown string fails the parse, which makes the caller fall back to the
      // initial step.
      return Enum.TryParse(value, true, out p_Step);
    }

    private SecurityProviderConversionStep ValidateCurrentStepIsCoherent()
    {
      SecurityProviderConversionStep currentStep = GetCurrentStep();

      bool isSitecore2SecurityProviderPresent = IsSitecore2SecurityProviderPresent();
      bool isExpandedPermissionsSecurityProviderPresent = IsExpandedPermissionsSecurityProviderPresent();

      // The live state decides the step. Both providers present with the source on the cloud
      // provider means a swapped step; both present without the swap means a pre-swap step; only
      // one present forces the matching end state.
      SecurityProviderConversionStep correctStep =
        isSitecore2SecurityProviderPresent && isExpandedPermissionsSecurityProviderPresent
          ? (IsSourceUsingExpandedPermissions()
            ? ValidateSourceSwappedStepButSitecore2StillExists(currentStep)
            : ValidateExpandedProviderCreatedStepButNotSwapped(currentStep))
          : isSitecore2SecurityProviderPresent
            ? SecurityProviderConversionStep.OnlyUsingSitecore2SecurityProvider
            : SecurityProviderConversionStep.OnlyUsingExpandedPermissionsSecurityProvider;

      // Only a disagreement is written back, so a coherent step causes no store write and no log
      // entry.
      if (correctStep != currentStep)
      {
        SetCurrentStep(correctStep);
      }

      return correctStep;
    }

    private SecurityProviderConversionStep ValidateSourceSwappedStepButSitecore2StillExists(SecurityProviderConversionStep p_CurrentStep)
    {
      // The stored step is kept when it already fits "source swapped"; any other value is reset to
      // the earliest post-swap step.
      if (p_CurrentStep == SecurityProviderConversionStep.SourceSwappedForExpandedPermissionsSecurityProvider ||
        p_CurrentStep == SecurityProviderConversionStep.RebuildCompleted)
      {
        return p_CurrentStep;
      }

      return SecurityProviderConversionStep.SourceSwappedForExpandedPermissionsSecurityProvider;
    }

    private SecurityProviderConversionStep ValidateExpandedProviderCreatedStepButNotSwapped(SecurityProviderConversionStep p_CurrentStep)
    {
      // The stored step is kept when it fits "provider created, not swapped"; any other value
      // falls back to the earliest of those steps.
      if (p_CurrentStep == SecurityProviderConversionStep.ExpandedPermissionsSecurityProviderCreated ||
        p_CurrentStep == SecurityProviderConversionStep.ExpandedPermissionsPushed ||
        p_CurrentStep == SecurityProviderConversionStep.SourceSwapAuthorized)
      {
        return p_CurrentStep;
      }

      return SecurityProviderConversionStep.ExpandedPermissionsSecurityProviderCreated;
    }

    private bool IsSourceUsingExpandedPermissions()
    {
      return m_ProviderIndex.IndexCommunication.IsSourceUsingSecurityProvider(m_ProviderIndex.IndexNamesBuilder.BuildSourceName(),
        m_ProviderIndex.IndexNamesBuilder.BuildCloudSecurityProviderName());
    }

    private bool IsSitecore2SecurityProviderPresent()
    {
      return m_ProviderIndex.IndexCommunication.IsSecurityProviderPresent(m_ProviderIndex.IndexNamesBuilder.BuildSecurityProviderName(), "Sitecore");
    }

    private bool IsExpandedPermissionsSecurityProviderPresent()
    {
      // The second argument is the provider type checked for, "EXPANDED" here versus "Sitecore"
      // for the older provider.
      return m_ProviderIndex.IndexCommunication.IsSecurityProviderPresent(m_ProviderIndex.IndexNamesBuilder.BuildCloudSecurityProviderName(), "EXPANDED");
    }

    #endregion
  }
}
