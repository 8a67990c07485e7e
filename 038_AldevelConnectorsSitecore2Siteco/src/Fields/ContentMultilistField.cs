/*
 * Multilist variant of ContentDelimitedField with no extra members; its constructor passes the
 * references, item strings and raw value straight to the base.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public class ContentMultilistField : ContentDelimitedField
    {
        public ContentMultilistField( ReferenceIdentifier[] p_ReferenceIDs, string[] p_Items, string p_StringValue )
            : base( p_ReferenceIDs, p_Items, p_StringValue )
        {
        }

        protected ContentMultilistField()
        {
        }
    }
}
