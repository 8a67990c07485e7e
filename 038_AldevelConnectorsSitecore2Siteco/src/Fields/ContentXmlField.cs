using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    /// <summary>
    /// Field holding XML; the XML text is the value.
    /// </summary>
    [Serializable]
    public class ContentXmlField : ContentField
    {
        public ContentXmlField( string p_StringValue )
            : base( p_StringValue )
        {
        }

        protected ContentXmlField()
        {
        }
    }
}
