/*
 * Reads an HTTP response body as bytes, with a second method that also applies a caller-supplied
 * string-to-string HTML processing function.
 */
using Aldevel.Framework.Http;
using System;

namespace Aldevel.SearchProvider.Processors.FetchPageContent
{
  public interface IResponseBinaryDataFetcher
  {
    byte[] GetBinaryData(IHttpWebResponse p_HttpWebResponse);

    byte[] GetBinaryDataWithHtmlProcessing(IHttpWebResponse p_HttpWebResponse, Func<string,string> p_HtmlProcessing);
  }
}
