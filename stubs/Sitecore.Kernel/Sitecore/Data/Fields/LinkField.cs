// Stand-in for the host's Sitecore.Data.Fields.LinkField: <link linktype="internal|external|media|..." id="{...}" url=".." text=".."/>.
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
    public class LinkField : XmlField
    {
        public LinkField(Field innerField) : base(innerField)
        {
        }

        public string LinkType => GetAttribute("linktype");

        public string Text => GetAttribute("text");

        public string Url => GetAttribute("url");

        public ID TargetID => ID.TryParse(GetAttribute("id"), out var id) ? id : ID.Null;

        public bool IsInternal => LinkType == "internal";

        public Item TargetItem => TargetID.IsNull ? null : InnerField.Item.Database.GetItem(TargetID, InnerField.Language);
    }
}
