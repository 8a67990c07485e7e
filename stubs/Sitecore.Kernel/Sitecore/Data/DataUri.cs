// Stand-in for the host's Sitecore.Data.DataUri: an item version without its database, written {id}?lang=xx&ver=n.
using Sitecore.Globalization;

namespace Sitecore.Data
{
    public class DataUri
    {
        public DataUri(ID itemId, Language language, Version version)
        {
            ItemID = itemId;
            Language = language;
            Version = version;
        }

        public ID ItemID { get; }

        public Language Language { get; }

        public Version Version { get; }

        public override string ToString() => ItemID + "?lang=" + Language + "&ver=" + Version;
    }
}
