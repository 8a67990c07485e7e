using Aldevel.UI.Controls.Controls.Helpers;
using Sitecore.Configuration;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Controls.BaseControls
{
  /// <summary>
  /// Defines a Drop-down list control.
  /// </summary>
  public class DropDownList : Combobox
  {
    /// <summary>
    /// The empty entry's ID is GetID of this value. An item without an ID whose Value equals it
    /// gets the same ID.
    /// </summary>
    private const string EMPTY_VALUE_ID = "empty";

    /// <summary>
    /// Gets or sets the header of the item which represents an empty value of the drop-down list.
    /// </summary>
    public string EmptyValueHeader { get; set; }

    /// <summary>
    /// Gets or sets the Item identifier.
    /// </summary>
    public string ItemID
    {
      get { return GetViewStateString("ItemID"); }
      set { SetViewStateString("ItemID", value); }
    }

    /// <summary>
    /// Gets or sets the language of the Item source item of the drop-down list.
    /// </summary>
    public string ItemLanguage
    {
      get { return GetViewStateString("ItemLanguage"); }
      set { SetViewStateString("ItemLanguage", value); }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DropDownList"/> class.
    /// </summary>
    public DropDownList()
    {
      Class = ControlsConstants.CONTENT_CONTROL_CSS_CLASS;
      // By default the empty entry shows a blank header.
      EmptyValueHeader = string.Empty;
    }

    /// <summary>
    /// Sets the items of the drop-down list.
    /// </summary>
    /// <param name="p_Items">The items.</param>
    /// <param name="p_AddEmptyValue">TRUE to add an item which represents an empty value to the list.</param>
    public void SetItems(ListItem[] p_Items, bool p_AddEmptyValue = true)
    {
      // A null array keeps the current items. An empty array clears them, leaving at most the
      // empty entry.
      if (p_Items == null)
      {
        return;
      }

      ClearItems();

      if (p_AddEmptyValue)
      {
        Controls.Add(new ListItem { ID = GetID(EMPTY_VALUE_ID), Header = EmptyValueHeader });
      }

      foreach (ListItem item in p_Items)
      {
        Controls.Add(item);

        // Items that already have an ID keep it. The others take their ID from Value, so two such
        // items with equal Value end up with the same ID.
        if (string.IsNullOrEmpty(item.ID))
        {
          item.ID = GetID(item.Value);
        }
      }
    }

    /// <summary>
    /// Clears the items of the list.
    /// </summary>
    public void ClearItems()
    {
      Controls.Clear();
    }
  }
}
