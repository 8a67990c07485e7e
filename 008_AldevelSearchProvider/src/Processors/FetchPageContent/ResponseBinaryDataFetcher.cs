using System;
using System.IO;
using System.Text;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Encodings;
using Aldevel.Framework.Http;

namespace Aldevel.SearchProvider.Processors.FetchPageContent
{
  public class ResponseBinaryDataFetcher : IResponseBinaryDataFetcher
  {
    public byte[] GetBinaryData(IHttpWebResponse p_HttpWebResponse)
    {
      Precondition.NotNull(p_HttpWebResponse, () => p_HttpWebResponse);

      byte[] bytes;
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

    /// <summary>
    /// Decodes with the charset of the Content-Type header, or UTF-8 when it names none. The
    /// processed text is re-encoded with the same encoding. An unknown charset name makes
    /// Encoding.GetEncoding throw.
    /// </summary>
    public byte[] GetBinaryDataWithHtmlProcessing(IHttpWebResponse p_HttpWebResponse, Func<string, string> p_HtmlProcessing)
    {
      Precondition.NotNull(p_HttpWebResponse, () => p_HttpWebResponse);
      Precondition.NotNull(p_HtmlProcessing, () => p_HtmlProcessing);

      byte[] bytes = GetBinaryData(p_HttpWebResponse);

      Encoding encoding = new HtmlEncodingHelper().GetServerEncoding(p_HttpWebResponse);

      string htmlFrom = encoding.GetString(bytes);
      string htmlTo = p_HtmlProcessing(htmlFrom);

      return encoding.GetBytes(htmlTo);
    }
  }
}
