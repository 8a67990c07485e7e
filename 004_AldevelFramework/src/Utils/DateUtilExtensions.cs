/*
 * Parses date strings that may be in Sitecore's ISO date format or any format DateTime accepts,
 * falling back to DateTime.MinValue when the input is null or empty.
 */
using System;
using Sitecore;

namespace Aldevel.Framework.Utils
{
    public static class DateUtilExtensions
    {
        public static DateTime ParseDate(string p_Value)
        {
            DateTime parsedDate = DateTime.MinValue;

            if (!String.IsNullOrEmpty(p_Value))
            {
                // Non-ISO text goes to DateTime.Parse with the current culture, which throws
                // FormatException when it cannot read the text.
                parsedDate = DateUtil.IsIsoDate(p_Value) ? DateUtil.IsoDateToDateTime(p_Value) : DateTime.Parse(p_Value);
            }

            return parsedDate;
        }

        public static bool TryParseDate(string p_Value, out DateTime p_ParsedDate)
        {
            p_ParsedDate = DateTime.MinValue;

            bool success = false;

            if (!String.IsNullOrEmpty(p_Value))
            {
                if (DateUtil.IsIsoDate(p_Value))
                {
                    p_ParsedDate = DateUtil.IsoDateToDateTime(p_Value);
                    success = true;
                }
                else
                {
                    // On failure DateTime.TryParse leaves MinValue in the out value.
                    success = DateTime.TryParse(p_Value, out p_ParsedDate);                    
                }
            }

            return success;
        }
    }
}
