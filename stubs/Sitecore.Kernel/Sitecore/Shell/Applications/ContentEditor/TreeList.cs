// Stand-in for the host's Sitecore.Shell.Applications.ContentEditor.TreeList: the tree-and-list field of the content editor, a plain shell control here.
namespace Sitecore.Shell.Applications.ContentEditor
{
    public class TreeList : Sitecore.Web.UI.HtmlControls.Control
    {
        public string Source { get { return GetViewStateString("Source"); } set { SetViewStateString("Source", value); } }
    }
}
