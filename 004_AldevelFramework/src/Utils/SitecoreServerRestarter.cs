using System.Reflection;
using Aldevel.Framework.Log;
using Sitecore;
using Sitecore.Configuration;
using Sitecore.Install;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Implements a IRestarter interface that restarts the Sitecore server
  /// </summary>
  public class SitecoreServerRestarter : IRestarter
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Restarts the Sitecore server without fatally exiting the current page.
    /// </summary>
    public void Restart()
    {
      s_Logger.TraceEntering("Restart");
      // Runs the host's installer restart so the current request can finish rather than ending
      // abruptly.
      Installer.RestartServer();
      s_Logger.TraceExiting("Restart");
    }
  }
}
