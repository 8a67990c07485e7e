// Stand-in for the host's Sitecore.Analytics.Data.TrackingField: an item's tracking field, XML of
// <tracking><profile id="{profile item}" name=".."><key id=".." name=".." value="5" min="0" max="10"/><preset key="card name" value="100"/></profile></tracking>.
using System.Linq;
using System.Xml.Linq;
using Sitecore.Data.Fields;

namespace Sitecore.Analytics.Data
{
    public class TrackingField
    {
        public TrackingField(Field field)
        {
            InnerField = field;
        }

        public Field InnerField { get; }

        public ContentProfile[] Profiles
        {
            get
            {
                var value = InnerField?.Value;
                return string.IsNullOrWhiteSpace(value)
                    ? new ContentProfile[0]
                    : XElement.Parse(value).Elements("profile").Select(profile => new ContentProfile(profile, InnerField.Item.Database)).ToArray();
            }
        }
    }
}
