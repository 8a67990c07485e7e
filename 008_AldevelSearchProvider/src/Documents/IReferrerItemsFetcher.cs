/*
 * Contract that, given one item wrapper, returns a sequence of referrer item wrappers.
 */
using Aldevel.Framework.Items;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Documents
{
  public interface IReferrerItemsFetcher
  {
    IEnumerable<IIndexableWrapper> FetchReferrerItems(IIndexableWrapper p_Item);
  }

}
