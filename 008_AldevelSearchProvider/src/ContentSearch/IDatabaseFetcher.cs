/*
 * Declares one query returning the database wrappers associated with Aldevel indexes.
 */
using System.Collections.Generic;
using Aldevel.Framework.Databases;

namespace Aldevel.SearchProvider.ContentSearch
{
  public interface IDatabaseFetcher
  {
    IEnumerable<IDatabaseWrapper> GetDatabaseAssociatedWithAldevelIndexes();
  }
}
