// Stand-in for the host's Sitecore.Data.ItemUri: names one item version as sitecore://database/{id}?lang=xx&ver=n.
using System;
using System.Text.RegularExpressions;
using Sitecore.Globalization;

namespace Sitecore.Data
{
    public class ItemUri
    {
        private static readonly Regex s_Format = new Regex(@"^sitecore://([^/]*)/(\{[0-9A-Fa-f-]{36}\})(?:\?lang=([^&]*)(?:&ver=(\d+))?)?$", RegexOptions.IgnoreCase);

        public ItemUri(ID itemId, Language language, Version version, string databaseName)
        {
            ItemID = itemId;
            Language = language;
            Version = version;
            DatabaseName = databaseName;
        }

        public ItemUri(ID itemId, Language language, Version version, Database database) : this(itemId, language, version, database?.Name)
        {
        }

        /// <summary>Parses the sitecore://database/{id}?lang=xx&amp;ver=n form.</summary>
        public ItemUri(string uri) : this(Parse(uri) ?? throw new ArgumentException("Not an item URI: " + uri))
        {
        }

        private ItemUri(ItemUri uri) : this(uri.ItemID, uri.Language, uri.Version, uri.DatabaseName)
        {
        }

        public ID ItemID { get; }

        public Language Language { get; }

        public Version Version { get; }

        public string DatabaseName { get; }

        public string Path => ToString();

        public static bool IsItemUri(string text) => text != null && s_Format.IsMatch(text);

        public static ItemUri Parse(string text)
        {
            var match = text == null ? null : s_Format.Match(text);
            if (match == null || !match.Success)
            {
                return null;
            }
            return new ItemUri(ID.Parse(match.Groups[2].Value),
                Language.Parse(match.Groups[3].Value),
                Version.Parse(match.Groups[4].Value),
                match.Groups[1].Value);
        }

        public DataUri ToDataUri() => new DataUri(ItemID, Language, Version);

        public Text.UrlString ToUrlString(string path)
        {
            var url = new Text.UrlString(path);
            url.Parameters["id"] = ItemID.ToString();
            url.Parameters["la"] = Language?.Name;
            url.Parameters["vs"] = Version?.ToString();
            url.Parameters["db"] = DatabaseName;
            return url;
        }

        public override string ToString() => "sitecore://" + DatabaseName + "/" + ItemID + "?lang=" + Language + "&ver=" + Version;
    }
}
