/*
 * Pulls the value attribute that follows a state tag out of page markup and returns it
 * URL-encoded, or null when the tag is absent.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Processors {
    public class StateValueExtractor : IStateValueExtractor {
        private const string VALUE_DELIMITER = "value=\"";

        public string ExtractStateValue(string p_Data, string p_StateTag) {
            Precondition.NotEmpty(p_Data, () => p_Data);
            Precondition.NotEmpty(p_StateTag, () => p_StateTag);

            string viewStateValue = null;
            int stateTagIndex = p_Data.IndexOfIgnoreCase(p_StateTag);
            if (stateTagIndex > -1) {
                // The search for value=" starts at the tag, so the first value attribute after it
                // is taken; for example, value="a b" yields 'a+b'.
                int valueStartIndex = p_Data.IndexOfIgnoreCase(VALUE_DELIMITER, stateTagIndex) + VALUE_DELIMITER.Length;
                int valueEndIndex = p_Data.IndexOfIgnoreCase("\"", valueStartIndex);
                viewStateValue =
                    System.Web.HttpUtility.UrlEncode(p_Data.Substring(valueStartIndex, valueEndIndex - valueStartIndex));
            }
            return viewStateValue;
        }
    }
}
