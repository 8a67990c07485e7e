/*
 * Binds the hosted search page to its properties type and adds no members or validators of its
 * own.
 */
using Aldevel.UI.Components.ModelProperties.SearchPages;

namespace Aldevel.UI.Components.Models.SearchPages
{
  public class HostedSearchPage : HostedSearchPage<HostedSearchPageProperties>, IHostedSearchPage
  {
  }

  public class HostedSearchPage<THostedSearchPageProperties> : BaseModelWithProperties<THostedSearchPageProperties>, IHostedSearchPage<THostedSearchPageProperties>
    where THostedSearchPageProperties : HostedSearchPageProperties, new()
  {
  }
}
