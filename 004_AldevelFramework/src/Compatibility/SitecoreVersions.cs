/*
 * Version strings built by compile-time concatenation of const strings; for example SITECORE_81 is
 * "8" + ".1" = "8.1" and SITECORE_100 is "10.0".
 */
namespace Aldevel.Framework.Compatibility
{
	public static class SitecoreVersions
	{
		public const string SITECORE_8 = "8";
		public const string SITECORE_80 = SITECORE_8 + ".0";
		public const string SITECORE_81 = SITECORE_8 + ".1";
		public const string SITECORE_82 = SITECORE_8 + ".2";

		/// <summary>
		/// The major-only value "9" stands apart from the two-part "9.x" values built on it.
		/// </summary>
		public const string SITECORE_9 = "9";
		public const string SITECORE_90 = SITECORE_9 + ".0";
		public const string SITECORE_91 = SITECORE_9 + ".1";
		public const string SITECORE_92 = SITECORE_9 + ".2";
        public const string SITECORE_93 = SITECORE_9 + ".3";

        public const string SITECORE_10 = "10";
        public const string SITECORE_100 = SITECORE_10 + ".0";
    }
}
