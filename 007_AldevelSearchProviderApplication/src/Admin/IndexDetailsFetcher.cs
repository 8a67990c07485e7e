/*
 * Lists every index known to the content search manager as display records and marks which ones
 * implement IProviderIndex.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Sitecore.ContentSearch;
using Sitecore.SecurityModel;

namespace Aldevel.SearchProvider.Applications.Admin
{
  public class IndexDetailsFetcher : IIndexDetailsFetcher
  {
    private readonly IContentSearchManager m_ContentSearchManager;

    public IndexDetailsFetcher()
      : this(new ContentSearchManagerWrapper())
    {
    }

    public IndexDetailsFetcher(IContentSearchManager p_ContentSearchManager)
    {
      Precondition.NotNull(p_ContentSearchManager, () => p_ContentSearchManager);

      this.m_ContentSearchManager = p_ContentSearchManager;
    }

    public IEnumerable<IndexDetails> GetIndexDetails()
    {
      IEnumerable<ISearchIndex> allIndexes;

      // The index list is read with Sitecore security checks switched off for the duration of the
      // using block.
      using (new SecurityDisabler())
      {
        allIndexes = this.m_ContentSearchManager.Indexes;
      }

      // Select is deferred, so these records are built each time the caller enumerates, after the
      // disabler has been disposed; Type holds the assembly-qualified name and AssemblyLocation
      // the assembly's CodeBase URI.
      return allIndexes.Select(index => new IndexDetails
                                          {
                                            Name = index.Name,
                                            IsAldevel = index is IProviderIndex ? "Yes" : "No",
                                            Type = index.GetType().AssemblyQualifiedName,
                                            AssemblyLocation = index.GetType().Assembly.CodeBase
                                          }
                         );
    }
  }
}
