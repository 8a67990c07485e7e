using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;
using Sitecore.Sites;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentFileFieldFactory
    {
        /// <summary>
        /// Language and version are those of the media item; a media ID that does not resolve gives
        /// no reference and the invalid language and version.
        /// </summary>
        internal static ContentFileField FromField( FileField p_Field, SiteContext p_TargetSite )
        {
            SitecoreAssert.NotNull( p_Field );
            SitecoreAssert.NotNull( p_TargetSite );

            var media = p_Field.MediaItem;
            string language = media == null ? ContentField.ReferenceIdentifier.INVALID_LANGUAGE : media.Language.Name;
            int version = media == null ? ContentField.ReferenceIdentifier.INVALID_VERSION : media.Version.Number;
            var reference = media == null ? null : new ContentField.ReferenceIdentifier( media.ID.Guid.ToString(), media.Database.Name, language, version );
            return new ContentFileField( p_Field.MediaID.ToString(), language, version, p_Field.Src, reference, p_Field.Value );
        }
    }
}
