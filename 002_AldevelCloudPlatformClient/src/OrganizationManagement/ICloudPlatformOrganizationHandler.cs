namespace Aldevel.CloudPlatformClient.OrganizationManagement
{
  /// <summary>
  /// Reports the organization's state. Skip indexing work while IsOrganizationPaused is true or
  /// initial provisioning is not finished.
  /// </summary>
  public interface ICloudPlatformOrganizationHandler
  {
    /// <summary>
    /// Determines whether organization is Paused or not.
    /// </summary>
    /// <returns></returns>
    bool IsOrganizationPaused();

    /// <summary>
    /// Determines if Organization Initial Provisioning is Done.
    /// </summary>
    /// <returns></returns>
    bool IsOrganizationInitialProvisioningDone();
  }
}
