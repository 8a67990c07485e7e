// Stand-in for the host's Sitecore.TemplateFieldIDs: the fields of template field items the plug-in reads (ids of this stand-in's data model).
using Sitecore.Data;

namespace Sitecore
{
    public static class TemplateFieldIDs
    {
        public static readonly ID Type = new ID("{93407697-521B-4825-A277-2EF9E32CA1C8}");
    }
}
