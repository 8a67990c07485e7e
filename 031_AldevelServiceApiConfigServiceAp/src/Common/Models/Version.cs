/*
 * Carries a single integer, the latest version, which can only be set through the constructor.
 */
namespace Aldevel.Service.Api.ConfigService.Api.Common.Models
{
  public class Version
  {
    public int Latest { get; private set; }

    public Version(int p_Latest)
    {
      Latest = p_Latest;
    }
  }
}
