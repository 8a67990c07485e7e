// Stand-in for the host's Sitecore.Shell.Framework.Commands.CommandState: how a command shows in the shell.
namespace Sitecore.Shell.Framework.Commands
{
    public enum CommandState
    {
        Default,
        Enabled,
        Disabled,
        Hidden,
        Down
    }
}
