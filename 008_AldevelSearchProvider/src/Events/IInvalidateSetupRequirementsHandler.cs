/*
 * Contract that invalidates setup requirements for one given search index.
 */
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Events
{
  public interface IInvalidateSetupRequirementsHandler
  {
    void InvalidateSetupRequirements(ISearchIndex p_SearchIndex);
  }
}
