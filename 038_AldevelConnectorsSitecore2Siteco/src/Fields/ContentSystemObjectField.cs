/*
 * Field wrapping an arbitrary object, with its ToString text kept as the raw string value.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public class ContentSystemObjectField : ContentField
    {
        private object m_Value;


        public object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }


        /// <summary>
        /// A null object gives an empty string rather than null as StringValue; Value keeps the
        /// original object.
        /// </summary>
        public ContentSystemObjectField( object p_Value )
            : base( p_Value != null ? p_Value.ToString() : "" )
        {
            Value = p_Value;
        }

        protected ContentSystemObjectField()
        {
        }
    }
}
