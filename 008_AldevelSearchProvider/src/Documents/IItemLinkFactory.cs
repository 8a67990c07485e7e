/*
 * Contract producing a clickable URI string for an indexable item wrapper.
 */
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider.Documents
{
  public interface IItemLinkFactory
  {
    string GetClickableUri(IIndexableWrapper p_Indexable);
  }
}
