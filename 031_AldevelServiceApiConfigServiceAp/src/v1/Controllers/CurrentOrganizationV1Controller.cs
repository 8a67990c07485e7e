using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.ConfigService.Api.v1.Models;
using Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models;
using Aldevel.Service.Api.ConfigServiceBase.Services;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Attributes;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Controllers
{
  /// <summary>
  /// Operations on the organization identified by the Aldevel configuration being used by the current Aldevel for Sitecore package.
  /// </summary>
  [AldevelRoutePrefix("currentorganization")]
  public class CurrentOrganizationV1Controller : AldevelVersionedController
  {
    private readonly ICurrentOrganizationServices m_CurrentOrganizationServices;

    /// <summary>
    /// Parameterless constructor used when the framework creates the controller; it builds the
    /// default organization services.
    /// </summary>
    public CurrentOrganizationV1Controller() : this(new CurrentOrganizationServices())
    {
    }

    /// <summary>
    /// Internal so tests can inject services; null is rejected at construction so endpoints can
    /// assume the field is set.
    /// </summary>
    internal CurrentOrganizationV1Controller(ICurrentOrganizationServices p_CurrentOrganizationServices)
    {
      Precondition.NotNull(p_CurrentOrganizationServices, () => p_CurrentOrganizationServices);

      m_CurrentOrganizationServices = p_CurrentOrganizationServices;
    }

    #region GetOrganizationStatus

    /// <summary>
    /// This method is only allowed for organizations sharing a common platform
    /// with Aldevel.
    /// 
    /// Returns the current status of the organization.
    /// 
    /// This endpoints returns through the response an object with the following
    /// properties:
    /// {
    ///   "disableSourceCreation": boolean
    ///   "isPaused": boolean,
    ///   "pauseState": string,
    /// }
    /// The possible values for the "pauseState" property.¸
    /// - "IDLE": The organization is not paused
    /// - "PAUSING": The organization is currently being paused.
    /// - "PAUSED": The organization is currently paused.
    /// - "RESUMING": The organization is currently being resumed.
    /// - "PAUSING_FAILED": The organization was not successfully paused.
    /// - "RESUMING_FAILED": The organization was not successfully resumed.
    /// 
    /// If the "pauseState" endpoint is "PAUSING" or "RESUMING", no other commands
    /// are allowed on the organization until the operation has completed. 
    /// Having a "PAUSED" status implies that "isPaused" is true. Conversely, having an idle (not transitionnning), non-paused
    /// item implies that "isPaused" is false." In any other cases, "isPaused" is
    /// true.
    /// 
    /// "disableSourceCreation" returns true if the organization is not allowed to create any source rights. This means the organization is either on a cloud file system version, or simply does not allow the creation of more sources.
    /// </summary>
    [HttpGet]
    [AldevelRoute("status")]
    public GetOrganizationStatusResponse GetOrganizationStatus()
    {
      // Maps the service model to the response type so the service model's shape is not exposed
      // directly.
      return ConvertOrganizationStatus(m_CurrentOrganizationServices.GetOrganizationStatus());
    }

    #endregion

    #region ResumeOrganization

    /// <summary>
    /// This method is only allowed for organizations sharing a common platform
    /// with Aldevel.
    /// 
    /// Resumes the current organization.
    /// </summary>
    [HttpPost]
    [AldevelRoute("resume")]
    public ResumeOrganizationResponse ResumeOrganization()
    {
      // Success is exactly the boolean returned by the resume call; any exception from that call
      // propagates instead of producing a response.
      return new ResumeOrganizationResponse { Success = m_CurrentOrganizationServices.ResumeOrganization() };
    }

    #endregion

    #region GetLicenseOfCurrentOrganization

    /// <summary>
    /// Returns the Aldevel Cloud License for the current organization.
    /// </summary>
    [HttpGet]
    [AldevelRoute("license")]
    public GetLicenseOfCurrentOrganizationResponse GetLicenseOfCurrentOrganization()
    {
      // The license and its ContentLimits are dereferenced without checks, so the service must
      // return both as non-null.
      LicenseBaseModel license = m_CurrentOrganizationServices.GetLicense();

      return new GetLicenseOfCurrentOrganizationResponse
      {
        EditionName = license.EditionName,
        IsCloud = license.IsCloud,
        LicenseType = license.LicenseType,
        ProductName = license.ProductName,
        ContentLimits = new ContentLimitsModel
        {
          NumberOfSecurityProviders = license.ContentLimits.NumberOfSecurityProviders
        }
      };
    }

    #endregion

    #region SynchronizeLicense

    /// <summary>
    /// Synchronizes the information of the current organization with the associated license.
    /// </summary>
    [HttpPost]
    [AldevelRoute("license/synchronize")]
    public SynchronizeLicenseResponse SynchronizeLicense()
    {
      // Success is reported only after this call returns; if it throws, no response object is
      // built.
      m_CurrentOrganizationServices.SynchronizeLicense();
      // Always true on this path, because failure is signalled by the exception from the call
      // above.
      return new SynchronizeLicenseResponse { Success = true };
    }

    #endregion

    #region Converters

    /// <summary>
    /// Copies the three status fields one to one; PauseState is passed through as a string without
    /// validation.
    /// </summary>
    private GetOrganizationStatusResponse ConvertOrganizationStatus(OrganizationStatusModel p_OrganizationStatusModel)
    {
      return new GetOrganizationStatusResponse
      {
        IsPaused = p_OrganizationStatusModel.IsPaused,
        PauseState = p_OrganizationStatusModel.PauseState,
        DisableSourceCreation = p_OrganizationStatusModel.DisableSourceCreation
      };
    }

    #endregion
  }
}
