/*
 * Shell command that opens the command center's configuration route in a new browser tab through
 * OpenPageCommand's window.open call.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenAldevelCloudManagerCommand : OpenPageCommand
  {
    public OpenAldevelCloudManagerCommand() : this(new SitecoreContextWrapper())
    {
    }

    public OpenAldevelCloudManagerCommand(ISitecoreContext p_SitecoreContext) : base(p_SitecoreContext)
    {
    }

    protected override string GetPageUrl()
    {
      return "/aldevel/command-center/index.html#configuration/";
    }
  }
}
