// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.IExecutionContext: context handed to a search (culture, filters); no members are called.
namespace Sitecore.ContentSearch.Linq.Common
{
  public interface IExecutionContext
  {
  }
}
