using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    /// <summary>
    /// Field of a type the service does not convert (layout, rules, schedules, ...); only its raw value is kept.
    /// </summary>
    [Serializable]
    public class ContentNotSupportedField : ContentField
    {
        public ContentNotSupportedField( string p_StringValue )
            : base( p_StringValue )
        {
        }

        protected ContentNotSupportedField()
        {
        }
    }
}
