/*
 * Shell command that opens the command center's relevance tools route in a new browser tab through
 * OpenPageCommand.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenRelevanceManagerCommand : OpenPageCommand
  {
    public OpenRelevanceManagerCommand() : this(new SitecoreContextWrapper())
    {
    }

    public OpenRelevanceManagerCommand(ISitecoreContext p_SitecoreContext) : base(p_SitecoreContext)
    {
    }

    protected override string GetPageUrl()
    {
      return "/aldevel/command-center/index.html#relevance-tools/";
    }
  }
}
