// Stand-in for the host's Sitecore.FieldIDs: the standard fields the stand-in's data model reads (ids of this stand-in's data file).
using Sitecore.Data;

namespace Sitecore
{
    /// <summary>
    /// Each ID is parsed once, when the class is first used, and shared as a read-only static.
    /// </summary>
    public static class FieldIDs
    {
        public static readonly ID BaseTemplate = new ID("{EAED7F0F-5636-4BD0-B9DD-40E2F05A4DD0}");
        public static readonly ID DisplayName = new ID("{7F8265EA-459E-452B-9C9C-0D7BB5C2C14E}");
        public static readonly ID Sortorder = new ID("{F41182F1-D58A-4E5D-9E82-B182E13B3400}");
        public static readonly ID Created = new ID("{4470BE6E-61A9-4533-A606-E559F2D2DF3E}");
        public static readonly ID CreatedBy = new ID("{C75268D1-2923-473D-ADB3-B803E0ECED9D}");
        public static readonly ID Updated = new ID("{162926A5-879C-4650-8734-37F2578569D5}");
        public static readonly ID UpdatedBy = new ID("{07408534-FE2F-492D-BEE1-E299EF6EA10E}");
        public static readonly ID Revision = new ID("{25E30E18-7716-4F84-92E9-B04873B86285}");
        public static readonly ID LayoutField = new ID("{D1401E9F-1DBE-482D-AC91-39E8B324FF2D}");
    }
}
