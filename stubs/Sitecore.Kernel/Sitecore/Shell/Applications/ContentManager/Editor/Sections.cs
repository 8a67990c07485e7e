// Stand-in for the host's Sitecore.Shell.Applications.ContentManager.Editor.Sections: the sections the content editor renders.
using System.Collections.Generic;

namespace Sitecore.Shell.Applications.ContentManager.Editor
{
    public class Sections : List<Section>
    {
    }
}
