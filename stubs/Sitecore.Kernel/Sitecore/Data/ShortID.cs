// Stand-in for the host's Sitecore.Data.ShortID: an ID written as its 32 hex digits, upper case, without braces or dashes.
using System;

namespace Sitecore.Data
{
    public class ShortID
    {
        public ShortID(ID id)
        {
            ID = id;
        }

        public ID ID { get; }

        public static bool TryParse(string value, out ShortID shortId)
        {
            Guid guid;
            shortId = Guid.TryParse(value, out guid) ? new ShortID(new ID(guid)) : null;
            return shortId != null;
        }

        /// <summary>The ID, in braces, of a short ID's 32 hex digits.</summary>
        public static string Decode(string value)
        {
            return new ID(Guid.ParseExact(value, "N")).ToString();
        }

        public override string ToString() => ID.Guid.ToString("N").ToUpperInvariant();
    }
}
