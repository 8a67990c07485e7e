// Stand-in for the host's Sitecore.Shell.Applications.ContentEditor.Text: a single-line text field of the content editor, a plain shell control here.
namespace Sitecore.Shell.Applications.ContentEditor
{
    public class Text : Sitecore.Web.UI.HtmlControls.Control
    {
    }
}
