// Stand-in for the host's Sitecore.Shell.Framework.Windows: starting a shell application is recorded on the context page's response.
using Sitecore.Web.UI.HtmlControls;

namespace Sitecore.Shell.Framework
{
    public static class Windows
    {
        public static void RunApplication(string applicationName, string parameters)
        {
            Context.ClientPage.ClientResponse.Commands.Add(new ClientCommand("RunApplication").With("application", applicationName).With("parameters", parameters));
        }
    }
}
