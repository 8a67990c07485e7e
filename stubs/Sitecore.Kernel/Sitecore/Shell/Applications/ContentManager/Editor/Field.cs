// Stand-in for the host's Sitecore.Shell.Applications.ContentManager.Editor.Field: a field shown in a content editor section.
namespace Sitecore.Shell.Applications.ContentManager.Editor
{
    public class Field
    {
        public Field(Data.Fields.Field itemField)
        {
            ItemField = itemField;
        }

        public Data.Fields.Field ItemField { get; }
    }
}
