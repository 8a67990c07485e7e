using System.Collections;
using System.Collections.Generic;

namespace Aldevel.Framework.Utils
{
  // Interface around `Sitecore.Web.WebUtil`, adding a client agnostic method
  // to parse url parameters in a dictionary.
  // Allow moq to mock result of the http object.
  // Use `UrlParser` class if you do not need to mock the result of the http object.
  public interface IWebUtil
  {
    /// <summary>
    /// Joins pairs into a query string; p_ShouldUrlEncode says whether keys and values are encoded.
    /// </summary>
    string BuildQueryString(IEnumerable<KeyValuePair<string, string>> p_Parameters, bool p_ShouldUrlEncode);

    string GetFormValue(string p_FieldName);

    string GetQueryString(string p_Key);

    string GetSessionString(string p_Key);

    /// <summary>
    /// Reads a parameter string into a dictionary.
    /// </summary>
    IDictionary<string, string> ParseUrlParameters(string p_Parameters);

    void RemoveSessionValue(string p_Key);

    /// <summary>
    /// Stores a value in the session; GetSessionString reads it back as a string.
    /// </summary>
    void SetSessionValue(string p_Key, object p_Value);

    // Allows doing a post to a specified url by using the HttpWebRequest object
    string PostWebPage(string p_Url, ArrayList p_FormData);

    /// <summary>
    /// Encodes a value for use in an address.
    /// </summary>
    string UrlEncode(string p_Value);
  }
}
