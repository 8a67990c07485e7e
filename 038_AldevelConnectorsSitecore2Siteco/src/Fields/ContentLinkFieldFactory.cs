using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;
using Sitecore.Links;
using Sitecore.Sites;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentLinkFieldFactory
    {
        /// <summary>
        /// A link to an item that resolves gets the item's URL in the target site and a reference;
        /// any other link keeps the URL it holds.
        /// </summary>
        internal static ContentLinkField FromField( LinkField p_Field, SiteContext p_TargetSite )
        {
            SitecoreAssert.NotNull( p_Field );
            SitecoreAssert.NotNull( p_TargetSite );

            var target = p_Field.IsInternal ? p_Field.TargetItem : null;
            string url = p_Field.Url;
            ContentField.ReferenceIdentifier reference = null;
            if (target != null)
            {
                var urlOptions = LinkManager.GetDefaultUrlOptions();
                urlOptions.Site = p_TargetSite;
                url = LinkManager.GetItemUrl( target, urlOptions );
                reference = new ContentField.ReferenceIdentifier( target.ID.Guid.ToString(), target.Database.Name );
            }
            return new ContentLinkField( p_Field.LinkType, p_Field.TargetID.IsNull ? null : p_Field.TargetID.ToString(), p_Field.Text, url, reference, p_Field.Value );
        }
    }
}
