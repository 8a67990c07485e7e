// Stand-in for the host's Sitecore.Web.UI.Sheer.BaseForm: the code beside a shell form; the form's values kept across its messages.
using System;

namespace Sitecore.Web.UI.Sheer
{
    public class BaseForm
    {
        public System.Web.UI.StateBag ServerProperties { get; } = new System.Web.UI.StateBag();

        protected virtual void OnLoad(EventArgs e)
        {
        }
    }
}
