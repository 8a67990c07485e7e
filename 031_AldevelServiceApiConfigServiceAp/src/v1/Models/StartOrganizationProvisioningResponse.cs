namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// StartOrganizationProvisioning input and output model.
  /// </summary>
  public class StartOrganizationProvisioningResponse
  {
    /// <summary>
    /// Success can only be given at construction; the setter is internal.
    /// </summary>
    public StartOrganizationProvisioningResponse(bool p_Success)
    {
      Success = p_Success;
    }

    public bool Success { get; internal set; }
  }
}
