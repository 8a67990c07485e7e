/*
 * Asserts the custom field is present, then wraps its raw Value in a ContentCustomField.
 */
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentCustomFieldFactory
    {
        internal static ContentCustomField FromField( CustomField p_Field )
        {
            SitecoreAssert.NotNull( p_Field );
            return new ContentCustomField( p_Field.Value );
        }
    }
}
