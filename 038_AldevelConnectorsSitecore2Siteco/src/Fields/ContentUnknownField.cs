using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    /// <summary>
    /// Field whose type could not be resolved; only its raw value is kept.
    /// </summary>
    [Serializable]
    public class ContentUnknownField : ContentField
    {
        public ContentUnknownField( string p_StringValue )
            : base( p_StringValue )
        {
        }

        protected ContentUnknownField()
        {
        }
    }
}
