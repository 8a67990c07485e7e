/*
 * Builds an indexable wrapper from either a search IIndexable or a framework IItem.
 */
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Items
{
  public interface IIndexableWrapperFactory
  {
    IIndexableWrapper GetIndexableWrapper(IIndexable p_Item);

    IIndexableWrapper GetIndexableWrapper(IItem p_Item);
  }
}
