// Stand-in for the host's Sitecore.Web.UI.Pages.DialogForm: the base of a shell dialog; OK and Cancel close it.
using System;
using Sitecore.Web.UI.Sheer;

namespace Sitecore.Web.UI.Pages
{
    public class DialogForm
    {
        protected virtual void OnLoad(EventArgs e)
        {
        }

        protected virtual void OnOK(object sender, EventArgs args)
        {
            SheerResponse.CloseWindow();
        }

        protected virtual void OnCancel(object sender, EventArgs args)
        {
            SheerResponse.CloseWindow();
        }
    }
}
