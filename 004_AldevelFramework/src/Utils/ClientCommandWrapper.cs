using Aldevel.Framework.CNL;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Wrapper class around Sitecore.Web.UI.HtmlControls.ClientCommand
  /// </summary>
  public class ClientCommandWrapper : IClientCommand
  {
    private readonly ClientCommand m_ClientCommand;

    /// <summary>
    /// Returns the Sitecore.Web.UI.HtmlControls.ClientCommand that is wrapped by this class
    /// </summary>
    public ClientCommand ClientCommand
    {
      get
      {
        // Exposes the wrapped object so wrappers can pass it back to Sitecore APIs such as
        // Broadcast.
        return m_ClientCommand;
      }
    }

    /// <summary>
    /// Wraps the specified type
    /// </summary>
    /// <param name="p_ClientCommand">The object to wrap</param>
    public ClientCommandWrapper(ClientCommand p_ClientCommand)
    {
      Precondition.NotNull(p_ClientCommand, () => p_ClientCommand);

      m_ClientCommand = p_ClientCommand;
    }
  }
}
