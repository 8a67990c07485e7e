/*
 * Wraps an XML field as a ContentXmlField whose value is the field's raw XML text.
 */
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentXmlFieldFactory
    {
        internal static ContentXmlField FromField( XmlField p_Field )
        {
            SitecoreAssert.NotNull( p_Field );
            return new ContentXmlField( p_Field.Value );
        }
    }
}
