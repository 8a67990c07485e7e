/*
 * Converts a multilist field into a ContentMultilistField for the web service answer, building one
 * reference per item that GetItems returns, alongside the field's listed IDs and raw value.
 */
using System.Linq;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;
using Sitecore.Sites;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentMultilistFieldFactory
    {
        /// <summary>
        /// Items keeps every listed ID; References holds only the items that resolve.
        /// </summary>
        internal static ContentMultilistField FromField( MultilistField p_Field, SiteContext p_TargetSite )
        {
            SitecoreAssert.NotNull( p_Field );
            SitecoreAssert.NotNull( p_TargetSite );

            // Each reference pairs the item's GUID string with its database name, the same pair
            // the link, lookup and reference factories build.
            ContentField.ReferenceIdentifier[] references = p_Field.GetItems()
                .Select( item => new ContentField.ReferenceIdentifier( item.ID.Guid.ToString(), item.Database.Name ) ).ToArray();
            return new ContentMultilistField( references, p_Field.Items, p_Field.Value );
        }
    }
}
