/*
 * Converts a Sitecore image field into a ContentImageField71 by copying its display attributes,
 * media ID, language, version and raw value, and adds a media reference identifier only when the
 * field's media item resolves.
 */
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;
using Sitecore.Sites;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields._71
{
    public static class ContentImageFieldFactory
    {
        internal static ContentImageField71 FromField( ImageField p_Field, SiteContext p_TargetSite )
        {
            // Both arguments are asserted non-null before any field member is read.
            SitecoreAssert.NotNull( p_Field );
            SitecoreAssert.NotNull( p_TargetSite );

            // When MediaItem is null, the reference stays null, but the media ID, language and
            // version are still passed to the constructor below.
            ContentField.ReferenceIdentifier mediaReferenceID = p_Field.MediaItem == null ?  null : new ContentField.ReferenceIdentifier( p_Field.MediaID.Guid.ToString(),
                                                                                                                p_Field.MediaDatabase.Name,
                                                                                                                p_Field.MediaLanguage.Name,
                                                                                                                p_Field.MediaVersion.Number );
            return new ContentImageField71( p_Field.Alt, p_Field.Border, p_Field.Class, p_Field.Height, p_Field.HSpace,
                                            p_Field.IsInternal, p_Field.LinkType, p_Field.MediaID.ToString(),
                                            p_Field.MediaLanguage.Name, p_Field.MediaVersion.Number, p_Field.VSpace,
                                            p_Field.Width, mediaReferenceID, p_Field.Value );
        }
    }
}
