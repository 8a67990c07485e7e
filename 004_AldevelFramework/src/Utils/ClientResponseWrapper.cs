using System;
using Aldevel.Framework.CNL;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Wrapper class around Sitecore.Web.UI.Sheer.ClientResponse
  /// </summary>
  public class ClientResponseWrapper : IClientResponse
  {
    private readonly ClientResponse m_ClientResponse;

    /// <summary>
    /// Wraps the specified ClientResponse object
    /// </summary>
    /// <param name="p_ClientResponse">Object to be wrapped</param>
    public ClientResponseWrapper(ClientResponse p_ClientResponse)
    {
      Precondition.NotNull(p_ClientResponse, () => p_ClientResponse);

      m_ClientResponse = p_ClientResponse;
    }
    
    /// <summary>
    /// Calls the Sitecore.Web.UI.Sheer.ClientResponse.Broadcast on the wrapped object
    /// </summary>
    public IClientCommand Broadcast(IClientCommand p_ClientCommand, string p_FrameName)
    {
      Precondition.NotNull(p_ClientCommand, () => p_ClientCommand);
      Precondition.NotEmpty(p_FrameName, () => p_FrameName);

      // Unwraps the incoming command and wraps the returned one, so callers see only
      // IClientCommand.
      return new ClientCommandWrapper(m_ClientResponse.Broadcast(p_ClientCommand.ClientCommand, p_FrameName));
    }

    /// <summary>
    /// Calls the Sitecore.Web.UI.Sheer.ClientResponse.Eval on the wrapped object
    /// </summary>
    public IClientCommand Eval(string p_JavaScript)
    {
      Precondition.NotEmpty(p_JavaScript, () => p_JavaScript);

      // Empty script is rejected here before reaching Sitecore.
      return new ClientCommandWrapper(m_ClientResponse.Eval(p_JavaScript));
    }

    /// <summary>
    /// Calls the Sitecore.Web.UI.Sheer.ClientResponse.ShowModalDialog on the wrapped object
    /// </summary>
    public IClientCommand ShowModalDialog(string p_Url, string p_Width, string p_Height)
    {
      Precondition.NotEmpty(p_Url, () => p_Url);
      Precondition.NotNull(p_Width, () => p_Width);
      Precondition.NotNull(p_Height, () => p_Height);

      // Width and height may be empty but not null; the URL must be non-empty.
      return new ClientCommandWrapper(m_ClientResponse.ShowModalDialog(p_Url, p_Width, p_Height));
    }
  }
}
