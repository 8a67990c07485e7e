// Stand-in for the host's Sitecore.Shell.Applications.ContentEditor.Number: a numeric field of the content editor, a plain shell control here.
namespace Sitecore.Shell.Applications.ContentEditor
{
    public class Number : Sitecore.Web.UI.HtmlControls.Control
    {
        public void SetValue(string value)
        {
            Value = value;
        }
    }
}
