/*
 * Field describing a linked file: media item id, language and version, a source string and the raw
 * value. When a media reference is supplied it also becomes the only element of the inherited
 * References array.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public class ContentFileField : ContentReferenceContainerField
    {
        private string m_MediaID;
        private string m_MediaLanguage;
        private int m_MediaVersion;
        private string m_Src;


        public string MediaID
        {
            get
            {
                return m_MediaID;
            }
            set
            {
                m_MediaID = value;
            }
        }


        public string MediaLanguage
        {
            get
            {
                return m_MediaLanguage;
            }
            set
            {
                m_MediaLanguage = value;
            }
        }


        public int MediaVersion
        {
            get
            {
                return m_MediaVersion;
            }
            set
            {
                m_MediaVersion = value;
            }
        }


        public string Src
        {
            get
            {
                return m_Src;
            }
            set
            {
                m_Src = value;
            }
        }


        /// <summary>
        /// A null reference gives an empty References array instead of a one-element array holding
        /// null; the media properties are stored separately and not checked against the reference.
        /// </summary>
        public ContentFileField( string p_MediaID, string p_MediaLanguage, int p_MediaVersion, string p_Src,ReferenceIdentifier p_ReferenceID, string p_StringValue )
            : base( p_ReferenceID == null ? new ReferenceIdentifier[0] : new[] { p_ReferenceID }, p_StringValue )
        {
            MediaID = p_MediaID;
            MediaLanguage = p_MediaLanguage;
            MediaVersion = p_MediaVersion;
            Src = p_Src;
        }

        /// <summary>
        /// Leaves strings null, MediaVersion 0 and References empty.
        /// </summary>
        protected ContentFileField()
        {
        }
    }
}
