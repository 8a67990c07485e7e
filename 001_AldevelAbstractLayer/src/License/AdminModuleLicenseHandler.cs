/*
 * Keeps the admin service's CES license consistent with the license manager. For free-version
 * users near expiry, it falls back to a bundled default license. UpdateLicenseWhenRequired reads
 * the service license and pushes the license manager's CES license when it differs. Otherwise it
 * replaces an expiring free-version license with the default. Every update goes through
 * ReplaceLicense, and a static lock makes these checks run one at a time across all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AdminService;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.AbstractLayer.License {
  public class AdminModuleLicenseHandler : IAdminModuleLicenseHandler {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private static readonly object s_LicenseLock = new object();
    //This is the user name that exists along the SitecoreKit free version license content we can reliably use to detect that this is a Free Version License.
    private static readonly List<string> s_LicenseUserNames = new List<string>{ @"Aldevel for Sitecore Free Version User", @"Sitecore Free Version User" };

    private readonly IAdminServiceClient m_AdminServiceClient;
    private readonly ILicenseManager m_LicenseManager;

    public AdminModuleLicenseHandler(IAdminServiceClient p_AdminServiceClient, ILicenseManager p_LicenseManager) {
      Precondition.NotNull(p_AdminServiceClient, () => () => p_AdminServiceClient);
      Precondition.NotNull(p_LicenseManager, () => () => p_LicenseManager);

      m_AdminServiceClient = p_AdminServiceClient;
      m_LicenseManager     = p_LicenseManager;
    }

    public void ReplaceLicense(string p_LicenseContent) {
      s_Logger.TraceEntering(nameof(ReplaceLicense));
      Precondition.NotEmpty(p_LicenseContent, () => () => p_LicenseContent);
      m_AdminServiceClient.UpdateCesLicense(p_LicenseContent);
      s_Logger.TraceExiting(nameof(ReplaceLicense));
    }

    public void SetDefaultLicense() {
      s_Logger.TraceEntering(nameof(SetDefaultLicense));
      // The default license text is read from the named resource and goes through ReplaceLicense,
      // so it must be non-empty like any other license content.
      ReplaceLicense(ResourcesUtilities.ReadResourceContent(@"Aldevel.AbstractLayer.License.Aldevel License.txt"));
      s_Logger.TraceExiting(nameof(SetDefaultLicense));
    }

    public DateTime UpdateLicenseWhenRequired() {
      s_Logger.TraceEntering(nameof(UpdateLicenseWhenRequired));

      DateTime l_ExpirationDate;

      lock(s_LicenseLock) {
        LicenseConfig l_LicenseInformationFromManagementFx = m_AdminServiceClient.GetCesLicense();
        // The date is captured before any replacement, so the returned value is the one the
        // service reported on entry, even when a new license is pushed below.
        l_ExpirationDate = l_LicenseInformationFromManagementFx.ExpirationDate;

        //If the Admin Service does not use the same license as the License Manager, we update it.
        Aldevel.SearchProvider.Licensing.License l_LicenseInformationFromLicenseManager = m_LicenseManager.GetLicenseInformation();
        // The license manager's license takes priority. The free-version reset is considered only
        // when the manager has no CES license or its text already matches the service.
        if(l_LicenseInformationFromLicenseManager != null && !string.IsNullOrEmpty(l_LicenseInformationFromLicenseManager.CesLicense) &&
           l_LicenseInformationFromLicenseManager.CesLicense != l_LicenseInformationFromManagementFx.LicenseText) {
          ReplaceLicense(l_LicenseInformationFromLicenseManager.CesLicense);
        }
        else if(l_LicenseInformationFromManagementFx.Expires) {
          // The customer name must match one of the two free-version names exactly, including
          // case.
          bool l_HasFreeUser = s_LicenseUserNames.Contains(l_LicenseInformationFromManagementFx.CustomerName);
          if(l_HasFreeUser && IsLicenseOutdated(l_LicenseInformationFromManagementFx)) {
            SetDefaultLicense();
          }
        }
      }

      s_Logger.TraceExiting(nameof(UpdateLicenseWhenRequired));

      return l_ExpirationDate;
    }

    private bool IsLicenseOutdated(LicenseConfig p_Config) {
      // Returns true within 14 days of expiry or after it, using local time. Example: a license
      // expiring in 10 days gives true, while one expiring in 20 days gives false.
      return DateTime.Now.AddDays(14) >= p_Config.ExpirationDate;
    }
  }
}
