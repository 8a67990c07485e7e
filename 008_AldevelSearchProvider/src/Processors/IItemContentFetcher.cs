/*
 * Fetches a URL's content either as a Stream or as the whole response wrapper.
 */
using Aldevel.Framework.Http;
using System.IO;

namespace Aldevel.SearchProvider.Processors
{
  public interface IItemContentFetcher
  {
    Stream FetchItemContent(string p_Url);
    IHttpWebResponse FetchHttpWebResponse(string p_Url);
  }
}
