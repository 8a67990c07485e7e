/*
 * Base click handler for license buttons. HandleButtonClick logs entry and exit around opening the
 * subclass's Url in a new browser tab through the client response. A null or empty Url opens
 * nothing.
 */
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Controls.Buttons
{
  public abstract class BaseLicenseButtonClickHandler : IButtonClickHandler
  {
    /// <summary>
    /// A single static logger is typed by this base class, so every subclass logs under the base
    /// type.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISitecoreContext m_Context;

    public BaseLicenseButtonClickHandler() : this(new SitecoreContextWrapper())
    {
    }

    public BaseLicenseButtonClickHandler(ISitecoreContext p_Context)
    {
      // A null context is rejected up front.
      Precondition.NotNull(p_Context, () => () => p_Context);

      m_Context = p_Context;
    }

    public void HandleButtonClick()
    {
      s_Logger.TraceEntering("HandleButtonClick");

      OpenWebPage();

      s_Logger.TraceExiting("HandleButtonClick");
    }

    protected abstract string Url
    {
      get;
    }

    private void OpenWebPage()
    {
      if (!string.IsNullOrEmpty(Url))
      {
        // Url is read a second time here and placed in a double-quoted script string.
        m_Context.ClientPage.ClientResponse.Eval("window.open(\"" + Url + "\", '_blank');");
      }
    }
  }
}
