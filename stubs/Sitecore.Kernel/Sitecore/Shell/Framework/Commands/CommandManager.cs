// Stand-in for the host's Sitecore.Shell.Framework.Commands.CommandManager: the shell commands registered in the config
// (commands/command, a name and a type), by the message name the shell receives.
using System.Linq;
using System.Xml;
using Sitecore.Configuration;

namespace Sitecore.Shell.Framework.Commands
{
    public static class CommandManager
    {
        /// <summary>A new instance of the command registered under that name, or null.</summary>
        public static Command GetCommand(string name)
        {
            var node = Factory.GetConfigNodes("commands/command").OfType<XmlElement>().FirstOrDefault(command => command.GetAttribute("name") == name);
            return node != null ? Factory.CreateObject<Command>(node) : null;
        }
    }
}
