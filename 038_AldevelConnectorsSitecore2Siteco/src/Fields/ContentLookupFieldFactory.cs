using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;
using Sitecore.Sites;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentLookupFieldFactory
    {
        /// <summary>
        /// The reference is set only when the target item resolves; TargetID keeps the raw ID.
        /// </summary>
        internal static ContentLookupField FromField( LookupField p_Field, SiteContext p_TargetSite )
        {
            SitecoreAssert.NotNull( p_Field );
            SitecoreAssert.NotNull( p_TargetSite );

            var target = p_Field.TargetItem;
            var reference = target == null ? null : new ContentField.ReferenceIdentifier( target.ID.Guid.ToString(), target.Database.Name );
            return new ContentLookupField( p_Field.TargetID.ToString(), reference, p_Field.Value );
        }
    }
}
