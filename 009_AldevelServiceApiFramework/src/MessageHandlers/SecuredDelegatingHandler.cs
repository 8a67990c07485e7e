using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.MessageHandlers
{
  /// <summary>
  /// Lets a request reach the controller only once the security controller admits it; otherwise
  /// answers with the security controller's error response.
  /// </summary>
  public class SecuredDelegatingHandler : DelegatingHandler
  {
    private readonly ISecurityController m_SecurityController;

    public SecuredDelegatingHandler(ISecurityController p_SecurityController)
    {
      Precondition.NotNull(p_SecurityController, () => p_SecurityController);

      m_SecurityController = p_SecurityController;
    }

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage p_Request, CancellationToken p_CancellationToken)
    {
      try
      {
        m_SecurityController.ValidateSecurity(new HttpRequestMessageWrapper(p_Request));
      }
      catch (HttpResponseException excp)
      {
        return Task.FromResult(excp.Response);
      }
      return base.SendAsync(p_Request, p_CancellationToken);
    }
  }
}
