/*
 * Obsolete item helper that, given an item ID, fetches the item's standard values item or reads a
 * named field value.
 */
using System;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IItemHelper
  {
    IItem GetStandardValuesItem(string p_ItemId);

    string GetFieldValueOnItem(string p_ItemId, string p_FieldName);
  }
}
