// Stand-in for the host's Sitecore.Shell.Applications.ContentEditor.IContentField: a content editor field whose value the editor reads and writes.
namespace Sitecore.Shell.Applications.ContentEditor
{
    public interface IContentField
    {
        string GetValue();

        void SetValue(string value);
    }
}
