// Stand-in for the host's Sitecore.Web.UI.Sheer.ClientResponse: records the commands the server sends to the shell's browser page, in order.
using System.Collections.Generic;
using Sitecore.Web.UI.HtmlControls;

namespace Sitecore.Web.UI.Sheer
{
    public class ClientResponse
    {
        /// <summary>
        /// Commands are only collected in this list, in call order, for the caller to read;
        /// Sitecore's ClientResponse instead renders its commands into the reply that the Sheer
        /// page sends to the browser.
        /// </summary>
        public List<ClientCommand> Commands { get; } = new List<ClientCommand>();

        public ClientCommand Alert(string message)
        {
            return Add(new ClientCommand("Alert").With("value", message));
        }

        public ClientCommand Eval(string javascript)
        {
            return Add(new ClientCommand("Eval").With("value", javascript));
        }

        public ClientCommand CloseWindow()
        {
            return Add(new ClientCommand("CloseWindow"));
        }

        public ClientCommand SetDialogValue(string value)
        {
            return Add(new ClientCommand("SetDialogValue").With("value", value));
        }

        public ClientCommand SetAttribute(string id, string name, string value)
        {
            return Add(new ClientCommand("SetAttribute").With("id", id).With("name", name).With("value", value));
        }

        public ClientCommand SetStyle(string id, string name, string value)
        {
            return Add(new ClientCommand("SetStyle").With("id", id).With("name", name).With("value", value));
        }

        public ClientCommand SetInnerHtml(string id, string value)
        {
            return Add(new ClientCommand("SetInnerHtml").With("id", id).With("value", value));
        }

        public ClientCommand ShowModalDialog(string url, string width, string height)
        {
            return ShowModalDialog(url, width, height, string.Empty, false);
        }

        public ClientCommand ShowModalDialog(string url, string width, string height, string message, bool response)
        {
            return Add(new ClientCommand("ShowModalDialog").With("url", url).With("width", width).With("height", height)
                .With("message", message).With("response", response ? "true" : "false"));
        }

        public ClientCommand Broadcast(ClientCommand command, string frameName)
        {
            command.With("frame", frameName);
            return command;
        }

        public ClientCommand Refresh(System.Web.UI.Control control)
        {
            return Add(new ClientCommand("Refresh").With("id", control != null ? control.ID : null));
        }

        /// <summary>Asks the browser page to post the message back to the shell, which dispatches it to the command it names.</summary>
        public ClientCommand SendMessage(string message)
        {
            return Add(new ClientCommand("SendMessage").With("message", message));
        }

                private ClientCommand Add(ClientCommand command)
        {
            Commands.Add(command);
            return command;
        }
    }
}
