/*
 * Copies an image field's attributes, media details, source and raw value into a
 * ContentImageField, adding a reference to the media item only when that item resolves.
 */
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;
using Sitecore.Sites;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentImageFieldFactory
    {
        /// <summary>
        /// Same as the 7.1 factory, with the internal path, media path and source of the image too.
        /// </summary>
        internal static ContentImageField FromField( ImageField p_Field, SiteContext p_TargetSite )
        {
            SitecoreAssert.NotNull( p_Field );
            SitecoreAssert.NotNull( p_TargetSite );

            // Null when MediaItem is null, so a dangling media ID yields no reference; the
            // reference takes language and version from the field's media settings, not from the
            // resolved item.
            ContentField.ReferenceIdentifier mediaReferenceID = p_Field.MediaItem == null ? null : new ContentField.ReferenceIdentifier( p_Field.MediaID.Guid.ToString(),
                                                                                                               p_Field.MediaDatabase.Name,
                                                                                                               p_Field.MediaLanguage.Name,
                                                                                                               p_Field.MediaVersion.Number );
            // MediaID, media language and version are passed even when the media item is missing,
            // so the raw settings survive without a reference.
            return new ContentImageField( p_Field.Alt, p_Field.Border, p_Field.Class, p_Field.Height, p_Field.HSpace, p_Field.InternalPath,
                                          p_Field.IsInternal, p_Field.LinkType, p_Field.MediaID.ToString(), p_Field.MediaLanguage.Name,
                                          p_Field.MediaPath, p_Field.MediaVersion.Number, p_Field.Src, p_Field.VSpace, p_Field.Width,
                                          mediaReferenceID, p_Field.Value );
        }
    }
}
