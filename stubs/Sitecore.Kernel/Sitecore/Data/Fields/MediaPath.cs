// Stand-in for the host's Sitecore.Data.Fields.MediaPath: a field holding a media path.
namespace Sitecore.Data.Fields
{
    public class MediaPath : CustomField
    {
        public MediaPath(Field innerField) : base(innerField)
        {
        }
    }
}
