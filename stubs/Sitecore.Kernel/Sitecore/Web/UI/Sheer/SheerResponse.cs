// Stand-in for the host's Sitecore.Web.UI.Sheer.SheerResponse: the commands to the shell's browser page, recorded on the context page's response.
using Sitecore.Web.UI.HtmlControls;

namespace Sitecore.Web.UI.Sheer
{
    public static class SheerResponse
    {
        private static ClientResponse Response
        {
            get { return Context.ClientPage.ClientResponse; }
        }

        public static ClientCommand Alert(string message) => Response.Alert(message);

        public static ClientCommand Eval(string javascript) => Response.Eval(javascript);

        public static ClientCommand CloseWindow() => Response.CloseWindow();

        public static ClientCommand SetDialogValue(string value) => Response.SetDialogValue(value);

        public static ClientCommand SetAttribute(string id, string name, string value) => Response.SetAttribute(id, name, value);

        public static ClientCommand SetStyle(string id, string name, string value) => Response.SetStyle(id, name, value);

        public static ClientCommand SetInnerHtml(string id, string value) => Response.SetInnerHtml(id, value);

        public static ClientCommand ShowModalDialog(string url, string width, string height) => Response.ShowModalDialog(url, width, height);

        public static ClientCommand ShowModalDialog(string url, string width, string height, string message, bool response) => Response.ShowModalDialog(url, width, height, message, response);

        public static ClientCommand Refresh(System.Web.UI.Control control) => Response.Refresh(control);
    }
}
