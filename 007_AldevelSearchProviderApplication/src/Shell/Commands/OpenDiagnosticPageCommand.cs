/*
 * Shell command that opens the diagnostic admin page in a new browser tab through OpenPageCommand,
 * with the space in its path already percent-encoded.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenDiagnosticPageCommand : OpenPageCommand
  {
    public OpenDiagnosticPageCommand() : this(new SitecoreContextWrapper())
    {
    }

    public OpenDiagnosticPageCommand(ISitecoreContext p_SitecoreContext) : base(p_SitecoreContext)
    {
    }

    protected override string GetPageUrl()
    {
      return "/sitecore%20modules/Web/Aldevel/Admin/AldevelDiagnosticPage.aspx";
    }
  }
}
