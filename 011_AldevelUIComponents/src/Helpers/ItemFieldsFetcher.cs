/*
 * Loads an item from the injected database by ID and returns its field names mapped to their
 * values, leaving out fields whose names start with two underscores.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;

namespace Aldevel.UI.Components.Helpers
{
  public class ItemFieldsFetcher : IItemFieldsFetcher
  {
    private readonly IDatabaseWrapper m_Database;

    public ItemFieldsFetcher(IDatabaseWrapper p_DatabaseWrapper)
    {
      Precondition.NotNull(() => p_DatabaseWrapper);

      m_Database = p_DatabaseWrapper;
    }

    public IDictionary<string, string> GetAllFields(string p_ItemId)
    {
      Precondition.NotEmpty(() => p_ItemId);

      var item = m_Database.GetItem(p_ItemId);

      // An ID with no item gives an empty dictionary rather than null, so callers can enumerate
      // the result without a check.
      IDictionary<string, string> fields = new Dictionary<string, string>();
      if (item != null)
      {
        // "Copy" all the fields without __ at the beginning
        fields = item.GetItemFields().Where(field => !field.Name.StartsWith("__")).ToDictionary(field => field.Name, field => field.Value);
      }

      return fields;
    }
  }
}
