// Stand-in for the host's Sitecore.Shell.Applications.Dialogs.ItemLister.SelectItemOptions: the options of the select-item dialog, carried in its URL.
using Sitecore.Data.Items;
using Sitecore.Text;

namespace Sitecore.Shell.Applications.Dialogs.ItemLister
{
    public class SelectItemOptions
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public Item Root { get; set; }

        public Item SelectedItem { get; set; }

        public UrlString ToUrlString()
        {
            var url = new UrlString("/sitecore/shell/Applications/Dialogs/Select item.aspx");
            url.Add("ti", Title);
            url.Add("txt", Text);
            url.Add("ro", Root?.ID.ToString());
            url.Add("sc_select", SelectedItem?.ID.ToString());
            return url;
        }
    }
}
