// Stand-in for the host's Sitecore.Install.Installer: only the server restart, which unloads the web application so that it starts again.
using System.Web;
using System.Web.Hosting;

namespace Sitecore.Install
{
    public static class Installer
    {
        public static void RestartServer()
        {
            if (HostingEnvironment.IsHosted) {
                HttpRuntime.UnloadAppDomain();
            }
        }
    }
}
