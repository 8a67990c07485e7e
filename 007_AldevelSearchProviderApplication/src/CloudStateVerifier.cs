/*
 * Checks the cloud service from three angles: organization provisioning state, platform health,
 * and whether the sources endpoint answers. Each check is a call on the cloud platform client
 * wrapped by VerifyComponent. GetTestResults runs all three in that order and returns them
 * eagerly, so a failure in one still yields responses for the others. The names it passes match
 * GetTestNames, so default states line up with results.
 */
namespace Aldevel.SearchProvider.Applications
{
  using System.Collections.Generic;
  using Aldevel.CloudPlatformClientBase;
  using Aldevel.CloudPlatformClientBase.CloudObjects;
  using Aldevel.CloudPlatformClientBase.Communication;
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Configuration;
  using Aldevel.Framework.Http;
  using Aldevel.Framework.Utils.Rest;

  public class CloudStateVerifier : BaseVerifier
  {
    private const string ORGANIZATION_NOT_HEALTHY_MESSAGE = "The organization is not in a healthy state.";
    private const string ORGANIZATION_READ_ONLY_MESSAGE = "The organization is currently in read-only mode.";
    private const string ORGANIZATION_ONGOING_PROVISIONING_MESSAGE = "The organization is being provisioned.";
    private const string ORGANIZATION_NOT_PROVISIONED_MESSAGE = "The organization is not provisioned.";
    private const string ORGANIZATION_STATUS_DETAIL = "Organization status: {0}, ongoing: {1}, provisioned: {2}, read-only: {3}.";

    private const string PLATFORM_NOT_HEALTHY_MESSAGE = "The Cloud Service is not available.";
    private const string PLATFORM_NOT_HEALTHY_DETAIL = "Platform status: {0}";

    private const string SOURCES_ENDPOINT_NOT_RESPONDING = "The sources endpoint is not responding.";
    private const string SOURCES_ENDPOINT_NOT_RESPONDING_DETAIL = "Platform error: {0} with code {1}\nDetailed stacktrace: {2}.";

    public const string ORGANIZATION_STATUS = "Cloud Service Organization";
    public const string PLATFORM_STATUS = "Cloud Service";
    public const string SOURCES_ENDPOINT = "Cloud Service Sources Endpoint";

    private readonly ICloudPlatformClient m_CloudPlatformClient;

    /// <summary>
    /// Builds the client from configuration through the factory; the other constructor takes any
    /// client and rejects null.
    /// </summary>
    public CloudStateVerifier(CloudPlatformConfiguration p_CloudPlatformConfiguration)
      : this(new CloudPlatformClientFactory().GetCloudPlatformClient(p_CloudPlatformConfiguration))
    {
    }

    public CloudStateVerifier(ICloudPlatformClient p_CloudPlatformClient)
    {
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      m_CloudPlatformClient = p_CloudPlatformClient;
    }

    public VerificationResponse GetOrganizationStatusState(string p_ComponentName)
    {
      return VerifyComponent(delegate()
        {
          OrganizationStatus organizationStatus = m_CloudPlatformClient.GetOrganizationStatus();
          return HandleOrganizationStatus(organizationStatus, p_ComponentName);
        }, p_ComponentName
      );
    }

    public VerificationResponse GetSourcesEndpointState(string p_ComponentName)
    {
      return VerifyComponent(delegate()
        {
          // Only HttpClientException becomes a failure here, with the response body, HTTP status
          // code and stack trace as detail; any other exception reaches VerifyComponent's general
          // catch instead.
          try
          {
            // we do not care about the result
            m_CloudPlatformClient.GetSources();
          }
          catch (HttpClientException e)
          {
            string detail = string.Format(SOURCES_ENDPOINT_NOT_RESPONDING_DETAIL, e.ResponseBody, e.GetHttpStatusCode(), e.StackTrace);
            return new VerificationResponse(VerificationResponseStatus.Failure, SOURCES_ENDPOINT_NOT_RESPONDING, detail, p_ComponentName);
          }

          return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
        }, p_ComponentName
      );
    }

    public VerificationResponse GetPlatformStatusState(string p_ComponentName)
    {
      return VerifyComponent(
        delegate()
        {
          PlatformStatus platformStatus = m_CloudPlatformClient.GetPlatformStatus();
          return HandlePlatformStatus(platformStatus, p_ComponentName);
        }, p_ComponentName
      );
    }

    public override IEnumerable<string> GetTestNames()
    {
      return new[] {CloudStateVerifier.ORGANIZATION_STATUS, CloudStateVerifier.PLATFORM_STATUS, CloudStateVerifier.SOURCES_ENDPOINT};
    }

    public override IEnumerable<VerificationResponse> GetTestResults()
    {
      return new[] {
        GetOrganizationStatusState(CloudStateVerifier.ORGANIZATION_STATUS),
        GetPlatformStatusState(CloudStateVerifier.PLATFORM_STATUS),
        GetSourcesEndpointState(CloudStateVerifier.SOURCES_ENDPOINT)
      };
    }

    private VerificationResponse HandleOrganizationStatus(OrganizationStatus p_OrganizationStatus, string p_ComponentName)
    {
      bool isHealthy = false;
      string message = "";
      // The detail is built up front from the status and all three flags but is only returned on
      // failure; booleans print as True or False, e.g. "Organization status: X, ongoing: False,
      // provisioned: True, read-only: True.".
      string detail = string.Format(
        ORGANIZATION_STATUS_DETAIL,
        p_OrganizationStatus.ProvisioningStatus.Status,
        p_OrganizationStatus.ProvisioningStatus.Ongoing,
        p_OrganizationStatus.ProvisioningStatus.InitialProvisioningDone,
        p_OrganizationStatus.ReadOnly
      );

      // The checks run in priority order, so only the first matching problem is reported: an
      // organization that is both still provisioning and read-only gets the provisioning message.
      if (p_OrganizationStatus.ProvisioningStatus.Ongoing)
      {
        message = ORGANIZATION_ONGOING_PROVISIONING_MESSAGE;
      }
      else if (!p_OrganizationStatus.ProvisioningStatus.InitialProvisioningDone)
      {
        message = ORGANIZATION_NOT_PROVISIONED_MESSAGE;
      }
      else if (!p_OrganizationStatus.ProvisioningStatus.IsHealthy)
      {
        message = ORGANIZATION_NOT_HEALTHY_MESSAGE;
      }
      else if (p_OrganizationStatus.ReadOnly)
      {
        message = ORGANIZATION_READ_ONLY_MESSAGE;
      }
      else
      {
        // Only an organization that is not provisioning, is initially provisioned, is healthy and
        // is not read-only passes; success carries SUCCESS_MESSAGE and no detail.
        isHealthy = true;
      }

      return new VerificationResponse(
        isHealthy ? VerificationResponseStatus.Success : VerificationResponseStatus.Failure,
        isHealthy ? SUCCESS_MESSAGE : message,
        isHealthy ? null : detail,
        p_ComponentName
      );
    }

    private VerificationResponse HandlePlatformStatus(PlatformStatus p_PlatformStatus, string p_ComponentName)
    {
      string message;
      string detail = null;

      // A healthy platform gives success with null detail; otherwise the reported status goes into
      // the detail, e.g. "Platform status: X".
      if (p_PlatformStatus.IsHealthy)
      {
        message = SUCCESS_MESSAGE;
      }
      else
      {
        message = PLATFORM_NOT_HEALTHY_MESSAGE;
        detail = string.Format(PLATFORM_NOT_HEALTHY_DETAIL, p_PlatformStatus.Status);
      }

      return new VerificationResponse(
        p_PlatformStatus.IsHealthy ? VerificationResponseStatus.Success : VerificationResponseStatus.Failure,
        message,
        detail,
        p_ComponentName
      );
    }
  }
}
