using System;
using System.Reflection;
using Aldevel.SearchProvider.Licensing;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Applications.Features
{
  /// <summary>Represents a validator for verifying whether a valid license is installed.</summary>
  public class LicenseInstalledValidator : IInstalledFeatureValidator
  {
    /// <summary>Gets the name of the feature installed.</summary>
    public string FeatureName
    {
      get
      {
        return "License";
      }
    }

    /// <summary>Initializes a new instance of the <see cref="LicenseInstalledValidator"/> class.</summary>
    public LicenseInstalledValidator() : this(LicenseManagerSingleton.LicenseManager)
    { }

    /// <summary>Initializes a new instance of the <see cref="LicenseInstalledValidator"/> class.</summary>
    /// <param name="p_LicenseManager">A license manager.</param>
    public LicenseInstalledValidator(ILicenseManager p_LicenseManager)
    {
      Aldevel.Framework.CNL.Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

      m_LicenseManager = p_LicenseManager;
    }

    /// <summary>Validates whether the feature targeted by the validator is installed.</summary>
    /// <returns>True if the feature is installed; false otherwise.</returns>
    public bool IsFeatureInstalled()
    {
      // Any exception from EnsureValidLicense, of whatever type, makes the result false. Nothing
      // is thrown to the caller.
      s_Logger.TraceEntering("IsFeatureInstalled");

      var isFeatureInstalled = false;

      try
      {
        m_LicenseManager.EnsureValidLicense();
        isFeatureInstalled = true;
      }
      catch (Exception e)
      {
        // The failure is logged at Debug level only, so an invalid license leaves no warning in
        // the log.
        s_Logger.Debug("An error occurred while trying to validate the Aldevel for Sitecore license. License will be considered as invalid.", e);
      }

      s_Logger.TraceExiting("IsFeatureInstalled");
      return isFeatureInstalled;
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly ILicenseManager m_LicenseManager;
  }
}
