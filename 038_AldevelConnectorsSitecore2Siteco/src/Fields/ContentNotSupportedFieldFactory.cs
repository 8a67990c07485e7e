/*
 * Wraps a custom field as a ContentNotSupportedField that carries only its raw value and no typed
 * data.
 */
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentNotSupportedFieldFactory
    {
        internal static ContentNotSupportedField FromField( CustomField p_Field )
        {
            SitecoreAssert.NotNull( p_Field );
            return new ContentNotSupportedField( p_Field.Value );
        }
    }
}
