// Stand-in for the host's Sitecore.Buckets.Util.Constants: where the bucket facet items live.
namespace Sitecore.Buckets.Util
{
    public static class Constants
    {
        public const string FacetFolder = "/sitecore/system/Settings/Buckets/Facets";
    }
}
