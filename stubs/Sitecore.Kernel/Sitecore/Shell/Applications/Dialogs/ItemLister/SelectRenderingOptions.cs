// Stand-in for the host's Sitecore.Shell.Applications.Dialogs.ItemLister.SelectRenderingOptions: how the select-rendering dialog shows its choices.
namespace Sitecore.Shell.Applications.Dialogs.ItemLister
{
    public class SelectRenderingOptions
    {
        public bool ShowTree { get; set; }
    }
}
