// Stand-in for the host's Sitecore.Web.UI.WebControls.Placeholder: a plain WebForms control whose children are the renderings placed in it.
using System.Web.UI;

namespace Sitecore.Web.UI.WebControls
{
    public class Placeholder : Control
    {
        public string Key { get; set; }
    }
}
