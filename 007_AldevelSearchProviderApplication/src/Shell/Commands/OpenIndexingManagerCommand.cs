/*
 * Shell command that opens the command center's indexes route in a new browser tab through
 * OpenPageCommand.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenIndexingManagerCommand : OpenPageCommand
  {
    public OpenIndexingManagerCommand() : this(new SitecoreContextWrapper())
    {
    }

    public OpenIndexingManagerCommand(ISitecoreContext p_SitecoreContext) : base(p_SitecoreContext)
    {
    }

    protected override string GetPageUrl()
    {
      return "/aldevel/command-center/index.html#indexes/";
    }
  }
}
