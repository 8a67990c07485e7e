/*
 * Plain data pair of an identity and its identity type.
 */
namespace Aldevel.CloudPlatformClientBase.DocumentManagement.Permissions
{
  public class CloudIdentity
  {
    public string IdentityType { get; set; }

    public string Identity { get; set; }
  }
}
