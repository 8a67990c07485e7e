using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Sitecore.Data.Fields;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentMediaPathFieldFactory
    {
        /// <summary>
        /// The field's value is the media path itself.
        /// </summary>
        internal static ContentMediaPathField FromField( MediaPath p_Field )
        {
            SitecoreAssert.NotNull( p_Field );
            return new ContentMediaPathField( p_Field.Value, p_Field.Value );
        }
    }
}
