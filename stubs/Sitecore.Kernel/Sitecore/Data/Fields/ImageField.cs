// Stand-in for the host's Sitecore.Data.Fields.ImageField: <image mediaid="{...}" alt=".." width=".." .../>, an image from the media library.
using Sitecore.Data.Items;
using Sitecore.Globalization;

namespace Sitecore.Data.Fields
{
    public class ImageField : XmlField
    {
        public ImageField(Field innerField) : base(innerField)
        {
        }

        public string Alt => GetAttribute("alt");
        public string Border => GetAttribute("border");
        public string Class => GetAttribute("class");
        public string Height => GetAttribute("height");
        public string HSpace => GetAttribute("hspace");
        public string VSpace => GetAttribute("vspace");
        public string Width => GetAttribute("width");
        public string LinkType => GetAttribute("linktype");
        public string MediaPath => GetAttribute("mediapath");
        public string Src => GetAttribute("src");

        public ID MediaID => ID.TryParse(GetAttribute("mediaid"), out var id) ? id : ID.Null;

        public bool IsInternal => !MediaID.IsNull;

        public Database MediaDatabase => InnerField.Item.Database;

        public Item MediaItem => MediaID.IsNull ? null : MediaDatabase.GetItem(MediaID, InnerField.Language);

        public Language MediaLanguage => MediaItem?.Language ?? InnerField.Language;

        public Version MediaVersion => MediaItem?.Version ?? Version.Latest;

        /// <summary>The media item's path in the content tree.</summary>
        public string InternalPath => MediaItem?.Paths.Path ?? "";
    }
}
