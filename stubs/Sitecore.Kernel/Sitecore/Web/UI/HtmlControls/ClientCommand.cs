// Stand-in for the host's Sitecore.Web.UI.HtmlControls.ClientCommand: one command the server sends to the shell's browser page, recorded with its values.
using System.Collections.Specialized;

namespace Sitecore.Web.UI.HtmlControls
{
    public class ClientCommand
    {
        public ClientCommand(string command)
        {
            Command = command;
        }

        public string Command { get; private set; }

        public NameValueCollection Attributes { get; } = new NameValueCollection();

        public ClientCommand With(string name, string value)
        {
            Attributes[name] = value;
            return this;
        }

        public override string ToString()
        {
            return Command;
        }
    }
}
