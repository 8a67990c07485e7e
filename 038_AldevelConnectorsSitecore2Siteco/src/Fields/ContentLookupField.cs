/*
 * Field whose value points at one target item, stored as TargetID, with the matching reference
 * placed in the inherited References array.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public class ContentLookupField : ContentReferenceContainerField
    {
        private string m_TargetID;


        public string TargetID
        {
            get
            {
                return m_TargetID;
            }
            set
            {
                m_TargetID = value;
            }
        }


        /// <summary>
        /// A null reference gives an empty References array; TargetID is kept as given and not
        /// compared with it.
        /// </summary>
        public ContentLookupField( string p_TargetID, ReferenceIdentifier p_ReferenceID, string p_StringValue )
            : base( p_ReferenceID == null ? new ReferenceIdentifier[0] : new[] { p_ReferenceID }, p_StringValue )
        {
            TargetID = p_TargetID;
        }

        protected ContentLookupField()
        {
        }
    }
}
