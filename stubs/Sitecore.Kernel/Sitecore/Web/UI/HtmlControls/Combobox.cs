// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Combobox: a drop-down list of ListItem controls, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Combobox : Control
    {
        public event System.EventHandler OnChange;

        /// <summary>The first ListItem whose value is this control's Value.</summary>
        public ListItem SelectedItem
        {
            get
            {
                foreach (var item in Controls) {
                    if (item is ListItem listItem && listItem.Value == Value) {
                        return listItem;
                    }
                }
                return null;
            }
        }

        /// <summary>Raised when the shell's browser page reports a new selection.</summary>
        public void RaiseChange()
        {
            OnChange?.Invoke(this, System.EventArgs.Empty);
        }

        public ListItem[] Items => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<ListItem>(Controls));
    }
}
