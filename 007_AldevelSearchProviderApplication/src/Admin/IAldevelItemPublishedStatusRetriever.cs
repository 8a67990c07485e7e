/*
 * Contract returning the publication status of items, returned as a list that callers can filter
 * more than once.
 */
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Applications.Admin
{
    public interface IAldevelItemPublishedStatusRetriever
    {
        #region Methods

        IList<AldevelItemPublishedStatus> GetPublishedStatus();

        #endregion
    }
}
