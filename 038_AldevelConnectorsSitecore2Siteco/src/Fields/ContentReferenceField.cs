/*
 * Field holding a path and target id for a referenced item; when a reference is supplied, it
 * becomes the only element of the inherited References array.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public class ContentReferenceField : ContentReferenceContainerField
    {
        private string m_Path;
        private string m_TargetID;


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
        /// A null reference gives an empty References array; Path and TargetID are stored as passed
        /// and never checked against the reference.
        /// </summary>
        public ContentReferenceField( string p_Path, string p_TargetID, ReferenceIdentifier p_ReferenceID, string p_StringValue )
            : base( p_ReferenceID == null ? new ReferenceIdentifier[0] : new[] { p_ReferenceID }, p_StringValue )
        {
            Path = p_Path;
            TargetID = p_TargetID;
        }

        protected ContentReferenceField()
        {
        }
    }
}
