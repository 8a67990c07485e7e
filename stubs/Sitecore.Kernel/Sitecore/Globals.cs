// Stand-in for the host's Sitecore.Globals: process-wide services (the link database).
using Sitecore.Links;

namespace Sitecore
{
    public static class Globals
    {
        public static LinkDatabase LinkDatabase { get; set; } = new LinkDatabase();
    }
}
