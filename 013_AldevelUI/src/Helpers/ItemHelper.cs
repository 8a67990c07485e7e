using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;

namespace Aldevel.UI.Helpers
{
  /// <summary>
  /// ItemHelper class
  /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ItemHelper : IItemHelper
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISitecoreHelper m_SitecoreHelper;
    private readonly IRenderingItem m_RenderingItem;

    /// <summary>
    /// Builds the default wrappers; the other constructor lets callers supply their own.
    /// </summary>
    public ItemHelper()
        : this(new SitecoreHelper(), new RenderingItemWrapper())
    {
    }

    public ItemHelper(ISitecoreHelper p_SitecoreHelper, IRenderingItem p_RenderingItem)
    {
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
      Precondition.NotNull(p_RenderingItem, () => p_RenderingItem);

      m_SitecoreHelper = p_SitecoreHelper;
      m_RenderingItem = p_RenderingItem;
    }

    /// <summary>
    /// Get an item that represents the standard values for the item
    /// </summary>
    /// <param name="p_ItemId">ID of the item that standard values are wanted for</param>
    /// <returns>Item representing the standard values for this item</returns>
    public IItem GetStandardValuesItem(string p_ItemId)
    {
      Precondition.NotEmpty(p_ItemId, () => p_ItemId);

      // The item is looked up in the database from m_SitecoreHelper.GetDatabase() and passed on as
      // found.
      IItem item = m_SitecoreHelper.GetDatabase().GetItem(p_ItemId);

      return m_RenderingItem.GetStandardValuesItemFromParametersTemplate(item);
    }

    /// <summary>
    /// GetFieldValueOnItem
    /// </summary>
    /// <param name="p_ItemId">the if of the item.</param>
    /// <param name="p_FieldName">the field name to get.</param>
    /// <returns>the field's value.</returns>
    public string GetFieldValueOnItem(string p_ItemId, string p_FieldName)
    {
      Precondition.NotEmpty(p_ItemId, () => p_ItemId);
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);

      // When the item is missing, the result is an empty string and an error is logged, so callers
      // see the same value as for an empty field.
      var fieldValue = "";

      IItem item = m_SitecoreHelper.GetDatabase().GetItem(p_ItemId);

      if (item != null)
      {
        fieldValue = item.GetFieldValue(p_FieldName);
      }
      else
      {
        // GetDatabase is called a second time here only for the name in the message.
        s_Logger.Error(string.Format("There is no item with ID {0} in the {1} database.", p_ItemId, m_SitecoreHelper.GetDatabase().Name));
      }

      return fieldValue;
    }
  }
}
