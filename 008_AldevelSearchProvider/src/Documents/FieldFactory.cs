/*
 * Wraps one item and returns its '__tracking' field as an ITrackingField when the item has a field
 * of that name, matched case-insensitively; otherwise GetTrackingField returns null.
 */
using System;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider.Documents
{
  public class FieldFactory : IFieldFactory
  {
    private readonly IItem m_Item;

    public FieldFactory(IItem p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      m_Item = p_Item;
    }

    public ITrackingField GetTrackingField()
    {
      ITrackingField trackingField = null;

      if (m_Item.GetItemFields().Any(field => field.Name.Equals("__tracking", StringComparison.OrdinalIgnoreCase)))
      {
        trackingField = new TrackingFieldWrapper(m_Item.GetField("__tracking"));
      }

      return trackingField;
    }
  }
}
