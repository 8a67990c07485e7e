// Stand-in for the host's Sitecore.Shell.Applications.ContentEditor.FieldEditorParameters: the extra parameters handed to the field editor dialog.
using System.Collections.Specialized;

namespace Sitecore.Shell.Applications.ContentEditor
{
    public class FieldEditorParameters : NameValueCollection
    {
    }
}
