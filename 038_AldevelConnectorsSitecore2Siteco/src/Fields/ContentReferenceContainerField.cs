/*
 * Abstract base for fields whose value points at other items; it hands the given reference array
 * to ContentField, which stores it unchanged, null included.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public abstract class ContentReferenceContainerField : ContentField
    {
        public ContentReferenceContainerField( ReferenceIdentifier[] p_ReferenceIDs, string p_StringValue )
            : base( p_StringValue, p_ReferenceIDs )
        {
        }

        protected ContentReferenceContainerField()
        {
        }
    }
}
