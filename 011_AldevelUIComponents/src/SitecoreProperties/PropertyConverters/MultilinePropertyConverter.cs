using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    /// <summary>
    ///  Converts a property from multiple line inputs, into an array of strings, using the newline characters ('\r' and '\n') as delimiters.
    /// </summary>
    public class MultilinePropertyConverter : ISitecorePropertyConverter
    {
        public object Convert(string p_Property)
        {
            IEnumerable<string> result = Enumerable.Empty<string>();
            if (!string.IsNullOrEmpty(p_Property))
            {
                // CRLF line ends and blank lines leave no empty strings, because empty entries are
                // removed.
                result = p_Property.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return result;
        }
    }
}
