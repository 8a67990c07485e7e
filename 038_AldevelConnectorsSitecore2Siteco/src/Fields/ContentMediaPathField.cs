/*
 * Field holding a media path string and the raw value. It derives directly from ContentField
 * without references, so References is an empty array unless set later through its property.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public class ContentMediaPathField : ContentField
    {
        private string m_Path;


        public string Path
        {
            get
            {
                return m_Path;
            }
            set
            {
                m_Path = value;
            }
        }


        public ContentMediaPathField( string p_Path, string p_StringValue )
            : base( p_StringValue )
        {
            Path = p_Path;
        }

        protected ContentMediaPathField()
        {
        }
    }
}
