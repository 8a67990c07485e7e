// Stand-in for the host's Sitecore.Analytics.Data.ContentProfileKeyData: one key value of a content profile, with its range.
using System.Xml.Linq;
using Sitecore.Data;

namespace Sitecore.Analytics.Data
{
    public class ContentProfileKeyData
    {
        public ContentProfileKeyData(XElement key)
        {
            ProfileKeyDefinitionId = ID.TryParse((string)key.Attribute("id"), out var id) ? id : ID.Null;
            Name = (string)key.Attribute("name") ?? "";
            Value = (double?)key.Attribute("value") ?? 0;
            MinValue = (double?)key.Attribute("min") ?? 0;
            MaxValue = (double?)key.Attribute("max") ?? 0;
        }

        public ID ProfileKeyDefinitionId { get; }

        public string Name { get; }

        public double Value { get; }

        public double MinValue { get; }

        public double MaxValue { get; }
    }
}
