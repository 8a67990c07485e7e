/*
 * Serializable image field variant holding Alt, Border, Class, size and spacing strings, the
 * internal flag, link type, and media id, language and version, alongside the raw value.
 * ContentImageFieldFactory builds it from a Sitecore ImageField. Compared with ContentImageField
 * it has no InternalPath, MediaPath or Src members. A supplied media reference becomes the single
 * element of the inherited References array.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields._71
{
    [Serializable]
    public class ContentImageField71 : ContentReferenceContainerField
    {
        private string m_Alt;
        private string m_Border;
        private string m_Class;
        /// <summary>
        /// Height, Width, HSpace, VSpace and Border are copied from the Sitecore field as strings,
        /// so empty or non-numeric text is kept unchanged.
        /// </summary>
        private string m_Height;
        private string m_HSpace;
        private bool m_IsInternal;
        private string m_LinkType;
        /// <summary>
        /// MediaID holds the Sitecore ID's own string form, while the reference's ID uses the bare
        /// Guid string, so the two may be formatted differently.
        /// </summary>
        private string m_MediaID;
        private string m_MediaLanguage;
        /// <summary>
        /// The factory fills MediaID, MediaLanguage and MediaVersion even when no media item exists
        /// and References is empty.
        /// </summary>
        private int m_MediaVersion;
        private string m_VSpace;
        private string m_Width;


        public string Alt
        {
            get
            {
                return m_Alt;
            }
            set
            {
                m_Alt = value;
            }
        }


        public string Border
        {
            get
            {
                return m_Border;
            }
            set
            {
                m_Border = value;
            }
        }


        public string Class
        {
            get
            {
                return m_Class;
            }
            set
            {
                m_Class = value;
            }
        }


        public string Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }


        public string HSpace
        {
            get
            {
                return m_HSpace;
            }
            set
            {
                m_HSpace = value;
            }
        }


        public bool IsInternal
        {
            get
            {
                return m_IsInternal;
            }
            set
            {
                m_IsInternal = value;
            }
        }


        public string LinkType
        {
            get
            {
                return m_LinkType;
            }
            set
            {
                m_LinkType = value;
            }
        }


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


        public string VSpace
        {
            get
            {
                return m_VSpace;
            }
            set
            {
                m_VSpace = value;
            }
        }


        public string Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }


        /// <summary>
        /// Twelve parameters map one-to-one onto properties in declared order, and the last two go
        /// to the base. Many neighbouring parameters are strings, so swapped arguments still
        /// compile. A null reference yields an empty References array.
        /// </summary>
        public ContentImageField71( string p_Alt, string p_Border, string p_Class, string p_Height, string p_HSpace, bool p_IsInternal,
                                    string p_LinkType, string p_MediaID, string p_MediaLanguage, int p_MediaVersion, string p_VSpace, string p_Width,
                                    ReferenceIdentifier p_ReferenceID, string p_StringValue )
            : base( p_ReferenceID == null ? new ReferenceIdentifier[0] : new[] { p_ReferenceID }, p_StringValue )
        {
            Alt = p_Alt;
            Border = p_Border;
            Class = p_Class;
            Height = p_Height;
            HSpace = p_HSpace;
            IsInternal = p_IsInternal;
            LinkType = p_LinkType;
            MediaID = p_MediaID;
            MediaLanguage = p_MediaLanguage;
            MediaVersion = p_MediaVersion;
            VSpace = p_VSpace;
            Width = p_Width;
        }

        /// <summary>
        /// Leaves strings null, IsInternal false, MediaVersion 0 and References empty.
        /// </summary>
        protected ContentImageField71()
        {
        }
    }
}
