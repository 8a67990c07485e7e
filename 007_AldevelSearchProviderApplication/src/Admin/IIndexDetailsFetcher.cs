/*
 * Contract returning the details of each index for the diagnostic page.
 */
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Applications.Admin
{
    public interface IIndexDetailsFetcher
    {
        #region Methods

        IEnumerable<IndexDetails> GetIndexDetails();

        #endregion
    }
}
