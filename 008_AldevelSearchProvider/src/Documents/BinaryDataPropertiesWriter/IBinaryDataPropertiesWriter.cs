/*
 * Contract for writing properties from an AldevelIndexableItem and an IIndexableWrapper; it
 * returns nothing, so results are side effects.
 */
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter
{
  public interface IBinaryDataPropertiesWriter
  {
    void WriteProperties(AldevelIndexableItem p_AldevelIndexableItem, IIndexableWrapper p_Indexable);
  }
}
