using Aldevel.Framework.Processor;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.PreAuthenticators
{
  /// <summary>
  /// A processor of the page content fetcher that prepares the page request before it is sent, e.g. to authenticate it.
  /// </summary>
  public interface IFetchPageContentPreAuthenticatorProcessor : IProcessor<FetchPageContentPreAuthenticatorArgs>
  {
  }
}
