// Stand-in for the host's Sitecore.Web.UI.WebControls.Sublayout: a WebForms control that shows a user control (Path) with a data source and parameters.
using System.Web.UI;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Web.UI.WebControls
{
    public class Sublayout : Control
    {
        public string Path { get; set; }

        public string DataSource { get; set; }

        public string Parameters { get; set; }

        public Database GetDatabase()
        {
            return Sitecore.Context.Database;
        }

        public Item GetContextItem()
        {
            return Sitecore.Context.Item;
        }

        /// <summary>The user control loaded from Path, once the children are created.</summary>
        public Control GetUserControl()
        {
            EnsureChildControls();
            return Controls.Count > 0 ? Controls[0] : null;
        }

        protected override void CreateChildControls()
        {
            if (!string.IsNullOrEmpty(Path))
            {
                Controls.Add(Page.LoadControl(Path));
            }
        }
    }
}
