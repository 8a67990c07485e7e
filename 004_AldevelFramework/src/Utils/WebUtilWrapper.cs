/*
 * Wraps Sitecore's WebUtil behind IWebUtil so callers can substitute it, checking each argument
 * before delegating. BuildQueryString passes its pairs through ParseReadOnlyDictionary, optionally
 * running each value through UrlEncode, and hands the resulting SafeDictionary to WebUtil.
 * ParseUrlParameters flattens WebUtil's name-value collection into a plain dictionary with one
 * value per key. The class holds no fields, so no state is shared between calls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Web;

namespace Aldevel.Framework.Utils
{
    /// <summary>
    ///    Provides an overloadable wrapper for <see cref="WebUtil" />.
    /// </summary>
    public class WebUtilWrapper : IWebUtil
    {
        #region Public Methods

        public string BuildQueryString(IEnumerable<KeyValuePair<string, string>> p_Parameters, bool p_ShouldUrlEncode)
        {
            p_Parameters.NotNull(() => p_Parameters);
            p_ShouldUrlEncode.NotNull(() => p_ShouldUrlEncode);
            // Encoding is applied per value inside ParseReadOnlyDictionary; a null handler leaves
            // every value exactly as given, and keys are never encoded.
            var p_ValueHandler = p_ShouldUrlEncode ? UrlEncode : (System.Func<string, string>) null;
            return WebUtil.BuildQueryString(ParseReadOnlyDictionary(p_Parameters, p_ValueHandler), false);
        }

        public string GetFormValue(string p_FieldName)
        {
            p_FieldName.NotEmpty(() => p_FieldName);
            return WebUtil.GetFormValue(p_FieldName);
        }

        public string GetQueryString(string p_Key)
        {
            p_Key.NotEmpty(() => p_Key);
            // Passing string.Empty as the default means an absent key yields an empty string,
            // never null.
            return WebUtil.GetQueryString(p_Key, string.Empty);
        }

        public string GetSessionString(string p_Key)
        {
            p_Key.NotEmpty(() => p_Key);
            // As with query strings, a missing session entry comes back as an empty string.
            return WebUtil.GetSessionString(p_Key, string.Empty);
        }

        public IDictionary<string, string> ParseUrlParameters(string p_Parameters)
        {
            p_Parameters.NotEmpty(() => p_Parameters);

            IDictionary<string, string> values = new Dictionary<string, string>();
            var nameValues = WebUtil.ParseUrlParameters(p_Parameters);
            if (nameValues != null)
            {
                foreach (string key in nameValues)
                {
                    // Entries whose key is null or empty are dropped.
                    if (!string.IsNullOrEmpty(key))
                    {
                        var vals = nameValues.GetValues(key);
                        if (vals != null)
                        {
                            // When a key repeats, only its last value survives; for example,
                            // values "1" then "2" under key a leave a mapped to "2".
                            values[key] = vals.Last();
                        }
                    }
                }
            }

            // Returns an empty dictionary when WebUtil yields no collection.
            return values;
        }

        public void RemoveSessionValue(string p_Key)
        {
            p_Key.NotEmpty(() => p_Key);
            WebUtil.RemoveSessionValue(p_Key);
        }

        public void SetSessionValue(string p_Key, object p_Value)
        {
            p_Key.NotEmpty(() => p_Key);
            p_Value.NotNull(() => p_Value);
            WebUtil.SetSessionValue(p_Key, p_Value);
        }

        public string PostWebPage(string p_Url, ArrayList p_FormData)
        {
            p_Url.NotEmpty(() => p_Url);
            p_FormData.NotNull(() => p_FormData);
            return WebUtil.PostWebPage(p_Url, p_FormData);
        }

        public string UrlEncode(string p_Value)
        {
            p_Value.NotNull(() => p_Value);
            return WebUtil.UrlEncode(p_Value);
        }
        #endregion

        #region Non-public Methods

        private Sitecore.Collections.SafeDictionary<string> ParseReadOnlyDictionary(
            IEnumerable<KeyValuePair<string, string>> p_KeyValuePairs,
            System.Func<string, string> p_ValueHandler)
        {
            var dict = new Sitecore.Collections.SafeDictionary<string>();
            foreach (var keyValuePair in p_KeyValuePairs)
            {
                // Assignment through the indexer lets a later pair with a duplicate key overwrite
                // an earlier one instead of throwing.
                dict[keyValuePair.Key] = p_ValueHandler != null ? p_ValueHandler(keyValuePair.Value) : keyValuePair.Value;
            }
            return dict;
        }

        #endregion
    }
}
