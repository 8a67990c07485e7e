/*
 * The hosted search page model exposes HostedSearchPageProperties, or a derived T, alongside raw
 * properties and the base component members.
 */
using Aldevel.UI.Components.ModelProperties.SearchPages;

namespace Aldevel.UI.Components.Models.SearchPages
{
  public interface IHostedSearchPage : IHostedSearchPage<HostedSearchPageProperties>
  {
  }

  public interface IHostedSearchPage<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : HostedSearchPageProperties, new()
  {
  }
}
