// Stand-in for the host's Sitecore.Shell.Applications.ContentManager.Editor.Section: a section of the content editor and its fields.
using Sitecore.Data;

namespace Sitecore.Shell.Applications.ContentManager.Editor
{
    public class Section
    {
        public Section(ID id, string name)
        {
            ID = id;
            Name = name;
        }

        public ID ID { get; }

        public string Name { get; }

        public Fields Fields { get; } = new Fields();
    }
}
