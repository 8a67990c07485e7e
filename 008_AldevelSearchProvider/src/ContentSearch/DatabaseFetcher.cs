/*
 * Lists the databases crawled by Aldevel indexes. It collects the associated database names from
 * every provider index and resolves each distinct name through the Sitecore factory.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;

namespace Aldevel.SearchProvider.ContentSearch
{
  public class DatabaseFetcher : IDatabaseFetcher
  {
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly ISitecoreFactory m_SitecoreFactory;

    public DatabaseFetcher()
      : this(new AldevelIndexFetcher(), new SitecoreFactoryWrapper())
    {
    }

    public DatabaseFetcher(IAldevelIndexFetcher p_AldevelIndexFetcher, ISitecoreFactory p_SitecoreFactory)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_SitecoreFactory = p_SitecoreFactory;
    }

    /// <summary>
    /// The databases the Aldevel indexes crawl, each once; a name no database answers to is left out.
    /// </summary>
    public IEnumerable<IDatabaseWrapper> GetDatabaseAssociatedWithAldevelIndexes()
    {
      // Distinct uses default string equality, so names that differ only in case are looked up
      // separately. Indexes that are not IProviderIndex contribute no names. ToList runs the whole
      // query once, at call time, instead of on every enumeration.
      return m_AldevelIndexFetcher.GetAldevelSearchIndexes()
                                  .OfType<IProviderIndex>()
                                  .SelectMany(index => index.GetAssociatedDatabaseNames())
                                  .Distinct()
                                  .Select(m_SitecoreFactory.GetDatabase)
                                  .Where(database => database != null)
                                  .ToList();
    }
  }
}
