/*
 * Holds a link field's data for the web service answer: the link kind, target ID, text and URL. It
 * also carries the string value and at most one reference, both kept by the base container.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    /// <summary>
    /// Link field data: its kind, text, URL and, for links to items, the target.
    /// </summary>
    [Serializable]
    public class ContentLinkField : ContentReferenceContainerField
    {
        public string LinkType { get; set; }

        public string TargetID { get; set; }

        public string Text { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// A null reference becomes an empty array for the base, so the container never holds a
        /// null entry.
        /// </summary>
        public ContentLinkField( string p_LinkType, string p_TargetID, string p_Text, string p_Url, ReferenceIdentifier p_ReferenceID, string p_StringValue )
            : base( p_ReferenceID == null ? new ReferenceIdentifier[0] : new[] { p_ReferenceID }, p_StringValue )
        {
            LinkType = p_LinkType;
            TargetID = p_TargetID;
            Text = p_Text;
            Url = p_Url;
        }

        protected ContentLinkField()
        {
        }
    }
}
