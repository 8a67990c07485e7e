using System.Collections.Generic;
using System.Linq;

namespace Aldevel.SearchProvider.ContentSearch
{
  public static class ProviderIndexExtensions
  {
    /// <summary>
    /// The indexes that talk to the cloud platform, not to an on-premises server.
    /// </summary>
    public static IEnumerable<IProviderIndex> WhereIsCloud(this IEnumerable<IProviderIndex> p_Indexes)
    {
      return p_Indexes.Where(index => index.IndexCommunication != null && index.IndexCommunication.IsCloud);
    }

    /// <summary>
    /// One index per security provider (the first of the indexes that share it), so that work done per
    /// security provider runs once.
    /// </summary>
    public static IEnumerable<IProviderIndex> GroupBySecurityProvider(this IEnumerable<IProviderIndex> p_Indexes)
    {
      return p_Indexes.GroupBy(index => index.IndexNamesBuilder.BuildSecurityProviderName()).Select(group => group.First());
    }
  }
}
