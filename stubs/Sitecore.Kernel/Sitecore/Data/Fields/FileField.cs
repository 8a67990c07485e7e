// Stand-in for the host's Sitecore.Data.Fields.FileField: <file mediaid="{...}" src="..."/>, a link to a media item.
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
    public class FileField : XmlField
    {
        public FileField(Field innerField) : base(innerField)
        {
        }

        public ID MediaID => ID.TryParse(GetAttribute("mediaid"), out var id) ? id : ID.Null;

        public Item MediaItem => MediaID.IsNull ? null : InnerField.Item.Database.GetItem(MediaID, InnerField.Language);

        public string Src => GetAttribute("src");
    }
}
