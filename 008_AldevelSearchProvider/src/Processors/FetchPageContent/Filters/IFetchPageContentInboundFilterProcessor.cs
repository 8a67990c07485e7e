using Aldevel.Framework.Processor;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.Filters
{
  /// <summary>
  /// A processor of the page content fetcher that filters the items whose page content is fetched.
  /// </summary>
  public interface IFetchPageContentInboundFilterProcessor : IProcessor<FetchPageContentRequestInboundFilterArgs>
  {
  }
}
