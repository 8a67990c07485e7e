/*
 * Opens a search client session for the given user name.
 */
using Aldevel.Framework.Connection;

namespace Aldevel.Framework.SearchService
{
  public interface ISearchServiceProvider
  {
    IClientSessionWrapper GetSearchSession(string p_Username);
  }
}
