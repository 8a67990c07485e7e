// Stand-in for the host's Sitecore.Shell.Framework.Commands.Command: a shell command (ribbon button, menu entry) run on a command context.
namespace Sitecore.Shell.Framework.Commands
{
    public abstract class Command
    {
        public abstract void Execute(CommandContext context);

        public virtual CommandState QueryState(CommandContext context)
        {
            return CommandState.Enabled;
        }
    }
}
