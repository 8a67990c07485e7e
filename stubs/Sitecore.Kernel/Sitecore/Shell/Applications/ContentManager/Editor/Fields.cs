// Stand-in for the host's Sitecore.Shell.Applications.ContentManager.Editor.Fields: the fields of a content editor section.
using System.Collections.Generic;

namespace Sitecore.Shell.Applications.ContentManager.Editor
{
    public class Fields : List<Field>
    {
    }
}
