// Stand-in for the host's Sitecore.StringUtil: the string helpers the plug-in calls.
namespace Sitecore
{
    public static class StringUtil
    {
        public static string GetString(string value) => value ?? string.Empty;

        /// <summary>The first of the values that is neither null nor empty, or an empty string.</summary>
        public static string GetString(params string[] values) => System.Array.Find(values, value => !string.IsNullOrEmpty(value)) ?? string.Empty;

        /// <summary>The part of the value before the last separator, or the value itself when it has none.</summary>
        public static string GetLongestPrefix(string value, char separator) => value.LastIndexOf(separator) < 0 ? value : value.Substring(0, value.LastIndexOf(separator));

        public static string Left(string value, int length) => value == null ? string.Empty : value.Substring(0, System.Math.Min(length, value.Length));

        public static string Mid(string value, int start) => value == null || start >= value.Length ? string.Empty : value.Substring(start);
    }
}
