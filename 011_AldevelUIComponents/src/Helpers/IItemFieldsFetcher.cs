/*
 * Contract returning an item's fields as a string-to-string dictionary, given the item ID.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Components.Helpers
{
  public interface IItemFieldsFetcher
  {
    #region Methods

    IDictionary<string, string>  GetAllFields(string p_ItemId);

    #endregion Methods
  }
}
