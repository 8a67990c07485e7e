/*
 * Base for shell commands that open a page in a new browser tab. Execute asks the subclass for its
 * URL and sends a window.open call through the current client response.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.Shell.Framework.Commands;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public abstract class OpenPageCommand : Command
  {
    private readonly ISitecoreContext m_Context;

    protected OpenPageCommand(ISitecoreContext p_Context)
    {
      // A null context is rejected here, so Execute need not check it.
      Precondition.NotNull(p_Context, () => () => p_Context);

      m_Context = p_Context;
    }

    public override void Execute(CommandContext p_Context)
    {
      string localUrl = GetPageUrl();

      // The URL is spliced into a single-quoted script string.
      m_Context.ClientPage.ClientResponse.Eval("window.open('" + localUrl + "', '_blank');");
    }

    protected abstract string GetPageUrl();
  }
}
