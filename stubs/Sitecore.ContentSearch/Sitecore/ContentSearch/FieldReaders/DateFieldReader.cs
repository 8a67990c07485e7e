// Stand-in for the host's Sitecore.ContentSearch.FieldReaders.DateFieldReader: an ISO date field's value as a UTC date.
using System;

namespace Sitecore.ContentSearch.FieldReaders
{
    public class DateFieldReader : FieldReader
    {
        public override object GetFieldValue(IIndexableDataField field)
        {
            string value = field.Value as string;
            return string.IsNullOrEmpty(value) ? (object) null : DateUtil.IsoDateToDateTime(value, DateTime.MinValue).ToUniversalTime();
        }
    }
}
