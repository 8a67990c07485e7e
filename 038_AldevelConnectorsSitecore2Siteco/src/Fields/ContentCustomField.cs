/*
 * Concrete field with only a raw string value; its References start as an empty array from
 * ContentField.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public class ContentCustomField : ContentField
    {
        public ContentCustomField( string p_StringValue )
            : base( p_StringValue )
        {
        }

        protected ContentCustomField()
        {
        }
    }
}
