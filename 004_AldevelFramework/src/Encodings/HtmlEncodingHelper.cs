/*
 * Picks the text encoding for a fetched page. GetServerEncoding reads the encoding from the
 * response header. GetHtmlEncoding lets a meta charset in the body override the encoding it is
 * given, which it uses only to decode the bytes for that search and as its fallback.
 */
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;

namespace Aldevel.Framework.Encodings
{
  public class HtmlEncodingHelper : IHtmlEncodingHelper
  {
    #region IHtmlEncodingHelper Members

    /// <summary>
    /// Takes the charset of the Content-Type header, e.g. "text/html; charset=ISO-8859-1", and
    /// falls back to UTF-8 when the header names none.
    /// </summary>
    public Encoding GetServerEncoding(IHttpWebResponse p_Response)
    {
      Precondition.NotNull(p_Response, () => p_Response);

      Match charset = Regex.Match(p_Response.Headers["Content-Type"] ?? "", "charset=[\"']?([^\"';\\s]+)", RegexOptions.IgnoreCase);

      if (charset.Success)
      {
        return Encoding.GetEncoding(charset.Groups[1].Value);
      }

      return Encoding.UTF8;
    }

    public Encoding GetHtmlEncoding(MemoryStream p_MemoryStream, Encoding p_Encoding)
    {
      Precondition.NotNull(p_MemoryStream, () => p_MemoryStream);
      Precondition.NotNull(p_Encoding, () => p_Encoding);

      Encoding encodingToUse = p_Encoding;

      // ToArray copies the whole buffer whatever the stream position, so the full body is
      // searched.
      string htmlString = p_Encoding.GetString(p_MemoryStream.ToArray());

      // Unlike the header pattern, this one is case-sensitive, so "<META CHARSET=" is not matched;
      // the first matching meta tag wins.
      var regex = new Regex("<meta.*?charset=[\"']?([^\"'\\s]+)");
      Match match = regex.Match(htmlString);

      if (match.Success)
      {
        // An unrecognised charset name makes Encoding.GetEncoding throw instead of falling back.
        return Encoding.GetEncoding(match.Groups[1].Value);
      }

      return encodingToUse;
    }

    #endregion
  }
}
