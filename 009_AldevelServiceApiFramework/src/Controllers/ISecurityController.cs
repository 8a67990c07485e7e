/*
 * Contract for controllers that validate the security of an incoming request.
 */
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Controllers
{
  public interface ISecurityController
  {
    void ValidateSecurity(IHttpRequestMessage p_Request);
  }
}
