using Aldevel.Framework.Processor;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.PostProcessing
{
  /// <summary>
  /// A processor of the page content fetcher that processes the fetched page HTML before it is indexed.
  /// </summary>
  public interface IFetchPageContentHtmlPostProcessingProcessor : IProcessor<FetchPageContentHtmlPostProcessingArgs>
  {
  }
}
