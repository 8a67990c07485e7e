// Stand-in for the host's Sitecore.ItemIDs: well-known items of the stand-in's databases (the data files give these items these IDs).
using Sitecore.Data;

namespace Sitecore
{
    public static class ItemIDs
    {
        /// <summary>/sitecore/media library (the ID the example data file gives it).</summary>
        /// <summary>/sitecore/templates/Branches (absent from the example data).</summary>
        public static readonly ID BranchesRoot = new ID("{A1DE0000-0000-0000-0000-0000000000B0}");

        public static readonly ID MediaLibraryRoot = new ID("{A1DE0000-0000-0000-0000-000000000003}");
    }
}
