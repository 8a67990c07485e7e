/*
 * Reads an HTTP response body into a byte array, optionally passing it through a text
 * transformation and encoding the result back to bytes.
 */
using System;
using System.IO;
using System.Text;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;

namespace Aldevel.SearchProvider.Processors.FetchPageContent
{
  public class ResponseBinaryDataFetcher : IResponseBinaryDataFetcher
  {
    public byte[] GetBinaryData(IHttpWebResponse p_HttpWebResponse)
    {
      Precondition.NotNull(p_HttpWebResponse, () => p_HttpWebResponse);

      byte[] bytes;
      // Both streams are disposed when the copy finishes, and the whole body is held in memory.
      using (var responseStream = p_HttpWebResponse.GetResponseStream())
      {
        using (var memoryStream = new MemoryStream())
        {
          responseStream.CopyTo(memoryStream);
          bytes = memoryStream.ToArray();
        }
      }
      return bytes;
    }

    public byte[] GetBinaryDataWithHtmlProcessing(IHttpWebResponse p_HttpWebResponse, Func<string, string> p_HtmlProcessing)
    {
      Precondition.NotNull(p_HttpWebResponse, () => p_HttpWebResponse);
      Precondition.NotNull(p_HtmlProcessing, () => p_HtmlProcessing);

      byte[] bytes = GetBinaryData(p_HttpWebResponse);

      string contentEncoding = p_HttpWebResponse.ContentEncoding;
      // The same encoding is used to decode and to re-encode, so the returned bytes keep that
      // encoding; UTF-8 is used when no content encoding is given.
      Encoding encoding = string.IsNullOrEmpty(contentEncoding) ? Encoding.UTF8 : Encoding.GetEncoding(contentEncoding);

      string htmlFrom = encoding.GetString(bytes);
      string htmlTo = p_HtmlProcessing(htmlFrom);

      return encoding.GetBytes(htmlTo);
    }
  }
}
