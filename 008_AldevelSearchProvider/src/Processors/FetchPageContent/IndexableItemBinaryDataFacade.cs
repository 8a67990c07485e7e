/*
 * Wraps an indexable item so callers can read it only through its read-only interface, while still
 * being able to set its binary data and check whether any is present.
 */
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors.FetchPageContent
{
  public class IndexableItemBinaryDataFacade
  {
    private readonly AldevelIndexableItem m_AldevelIndexableItem;

    public IReadOnlyAldevelIndexableItem IndexableItem
    {
      get { return m_AldevelIndexableItem; }
    }

    public void SetBinaryData(byte[] p_BinaryData)
    {
      m_AldevelIndexableItem.BinaryData = p_BinaryData;
    }

    /// <summary>
    /// False both when the data is null and when it is an empty array.
    /// </summary>
    public bool HasBinaryData()
    {
      return m_AldevelIndexableItem.BinaryData != null && m_AldevelIndexableItem.BinaryData.Length > 0;
    }

    public IndexableItemBinaryDataFacade(AldevelIndexableItem p_AldevelIndexableItem)
    {
      Precondition.NotNull(p_AldevelIndexableItem, () => p_AldevelIndexableItem);

      m_AldevelIndexableItem = p_AldevelIndexableItem;
    }
  }
}
