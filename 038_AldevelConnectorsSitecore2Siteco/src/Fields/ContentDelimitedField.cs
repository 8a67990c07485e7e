/*
 * Field holding a string array of items together with the reference array and raw string value;
 * both arrays are stored exactly as passed, and nothing checks that they match in length.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public class ContentDelimitedField : ContentReferenceContainerField
    {
        private string[] m_Items;


        public string[] Items
        {
            get
            {
                return m_Items;
            }
            set
            {
                m_Items = value;
            }
        }


        public ContentDelimitedField( ReferenceIdentifier[] p_ReferenceIDs, string[] p_Items, string p_StringValue )
            : base( p_ReferenceIDs, p_StringValue )
        {
            Items = p_Items;
        }

        protected ContentDelimitedField()
        {
        }
    }
}
