using System.Linq;
using System.Collections.Specialized;

namespace Aldevel.SearchProvider.Rest
{
  using Framework.Items;
  using Framework.Sites;

  /// <summary>
  /// Query string helpers shared by the endpoint handler; each reads one or two named parameters
  /// from the request's query string.
  /// </summary>
  public interface IRestHttpHandlerUtilities
  {
    /// <summary>
    /// Gets the item from query string using the IndexName and ItemId found in the specified <see cref="NameValueCollection"/>.
    /// </summary>
    /// <param name="p_QueryString">The <see cref="NameValueCollection"/> to extract required IndexName and ItemId from.</param>
    /// <returns>The search item.</returns>
    IItem GetItemFromQueryString(NameValueCollection p_QueryString);

    /// <summary>
    /// Gets the site context from the query string using the "site" param.
    /// </summary>
    /// <param name="p_QueryString">The query string.</param>
    /// <returns>The site context.</returns>
    ISiteContext GetSiteContextFromQueryString(NameValueCollection p_QueryString);

    /// <summary>
    /// Gets the index name from the query string using the indexName param.
    /// </summary>
    /// <param name="p_QueryString">The query string.</param>
    /// <returns>The index name.</returns>
    string GetIndexNameFromQueryString(NameValueCollection p_QueryString);
  }
}
