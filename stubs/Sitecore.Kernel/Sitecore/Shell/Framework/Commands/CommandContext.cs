// Stand-in for the host's Sitecore.Shell.Framework.Commands.CommandContext: the items and parameters a shell command runs on.
using System.Collections.Specialized;
using Sitecore.Data.Items;

namespace Sitecore.Shell.Framework.Commands
{
    public class CommandContext
    {
        public CommandContext(params Item[] items)
        {
            Items = items;
        }

        public Item[] Items { get; private set; }

        public NameValueCollection Parameters { get; } = new NameValueCollection();
    }
}
