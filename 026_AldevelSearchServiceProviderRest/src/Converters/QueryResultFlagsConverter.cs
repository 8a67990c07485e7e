/*
 * Parses a semicolon-separated list of flag names into one combined QueryResultFlags value.
 * Unknown names are ignored.
 */
using System;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public class QueryResultFlagsConverter : IQueryResultFlagsConverter
    {
        public QueryResultFlags Convert(string p_Source)
        {
            var convertedFlags = new QueryResultFlags();

            if (!string.IsNullOrEmpty(p_Source))
            {
                // Empty segments are dropped, so inputs like "a;;b;" only yield "a" and "b".
                string[] flags = p_Source.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string flag in flags)
                {
                    QueryResultFlags parsedFlag;

                    // The match ignores case. Each recognized flag is OR-ed into the result, so
                    // "a;b" sets both bits, while a null, empty or unparsable input leaves no
                    // flags set.
                    if (Enum.TryParse(flag, true, out parsedFlag))
                    {
                        convertedFlags |= parsedFlag;
                    }
                }
            }

            return convertedFlags;
        }
    }
}
