// Stand-in for the host's Sitecore.Data.Fields.DelimitedField: a field holding values joined by a separator.
using System;

namespace Sitecore.Data.Fields
{
    public class DelimitedField : CustomField
    {
        private readonly char m_Separator;

        public DelimitedField(Field innerField, char separator) : base(innerField)
        {
            m_Separator = separator;
        }

        public string[] Items => (Value ?? "").Split(new[] { m_Separator }, StringSplitOptions.RemoveEmptyEntries);
    }
}
