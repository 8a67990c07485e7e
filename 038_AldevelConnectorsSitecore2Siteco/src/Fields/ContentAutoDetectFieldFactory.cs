using System;
using System.Linq;
using System.Xml;
using Sitecore.Data;
using Sitecore.Sites;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    public static class ContentAutoDetectFieldFactory
    {
        /// <summary>
        /// Reads a field whose type the host could not resolve from its raw value: a list of item IDs
        /// becomes a multilist (or a lookup for a single ID of a type that is no list), well-formed
        /// XML an XML field. Any other value is not detected.
        /// </summary>
        internal static bool TryFromFieldValue( string p_Value, string p_FieldType, SiteContext p_TargetSite, Database p_Database, out ContentField p_ContentField )
        {
            p_ContentField = null;
            if (string.IsNullOrEmpty( p_Value ))
            {
                return false;
            }

            string[] values = p_Value.Split( new[] { '|' }, StringSplitOptions.RemoveEmptyEntries );
            if (values.Length > 0 && values.All( ID.IsID ))
            {
                ContentField.ReferenceIdentifier[] references = values.Select( value => p_Database.GetItem( ID.Parse( value ) ) )
                    .Where( item => item != null )
                    .Select( item => new ContentField.ReferenceIdentifier( item.ID.Guid.ToString(), p_Database.Name ) ).ToArray();
                if (values.Length == 1 && p_FieldType.IndexOf( "list", StringComparison.OrdinalIgnoreCase ) < 0)
                {
                    p_ContentField = new ContentLookupField( values[0], references.FirstOrDefault(), p_Value );
                }
                else
                {
                    p_ContentField = new ContentMultilistField( references, values, p_Value );
                }
                return true;
            }

            if (p_Value.TrimStart().StartsWith( "<" ))
            {
                try
                {
                    new XmlDocument().LoadXml( p_Value );
                    p_ContentField = new ContentXmlField( p_Value );
                    return true;
                }
                catch (XmlException)
                {
                }
            }
            return false;
        }
    }
}
