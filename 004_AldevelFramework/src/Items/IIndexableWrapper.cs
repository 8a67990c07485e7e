/*
 * Bundles one indexable with its built-in fields, its framework item and its Sitecore indexable
 * item.
 */
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Items
{
  public interface IIndexableWrapper
  {
    IIndexableBuiltinFields BuiltinFields { get; }
    IIndexable Indexable { get; }
    IItem Item { get; }
    SitecoreIndexableItem SitecoreIndexableItem { get; }
  }
}
