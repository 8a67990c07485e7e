/*
 * Converts a delimited field into a ContentDelimitedField that keeps all its raw items and the
 * field value, plus references for those items that resolve in the given database.
 */
using System.Collections.Generic;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Sites;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentDelimitedFieldFactory
    {
        /// <summary>
        /// Values that are IDs of items in the database become references; other values stay in
        /// Items only.
        /// </summary>
        internal static ContentDelimitedField FromField( DelimitedField p_Field, SiteContext p_TargetSite, Database p_Database )
        {
            SitecoreAssert.NotNull( p_Field );
            SitecoreAssert.NotNull( p_Database );

            var references = new List<ContentField.ReferenceIdentifier>();
            foreach (string value in p_Field.Items)
            {
                // Values that are not IDs skip the lookup; an ID whose item is missing also gives
                // null and no reference.
                Item item = ID.IsID( value ) ? p_Database.GetItem( ID.Parse( value ) ) : null;
                if (item != null)
                {
                    references.Add( new ContentField.ReferenceIdentifier( item.ID.Guid.ToString(), p_Database.Name ) );
                }
            }
            // References can be fewer than Items: for items "x" and an existing item's ID, Items
            // has two entries and references one.
            return new ContentDelimitedField( references.ToArray(), p_Field.Items, p_Field.Value );
        }
    }
}
