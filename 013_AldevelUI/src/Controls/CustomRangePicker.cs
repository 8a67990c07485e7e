/*
 * Renders a Sitecore Sheer field editor made of a checkbox and a drop-down list. The checkbox
 * picks which of two template IDs supplies the list's choices. The field Value holds either the ID
 * of the selected item or one of the markers "NoRange" and "NoDateRange". On a load that is not a
 * client event, OnLoad builds both subcontrols and fills them from Value. On later events,
 * HandleMessage routes change events from the checkbox or the list to handlers that reload the
 * list or copy the selection into Value.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.Data;
using Sitecore.Web.UI.Sheer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI.HtmlControls;
using Sitecore.Web.UI.HtmlControls;
using Control = Sitecore.Web.UI.HtmlControls.Control;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class CustomRangePicker : Control
  {
    private const string DISTANCE_RANGE_EMPTY_VALUE = "";
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    protected ILocalizedStringFetcher Labels { get; private set; }
    protected IDatabaseWrapper CurrentDatabase { get { return m_SitecoreContext.GetCurrentDatabase(); } }
    /// <summary>
    /// Recomputed on each read by looking up the item named by ItemID in the current database and
    /// comparing its parent's ID, ignoring case, with a fixed ID; false when no item is found.
    /// </summary>
    public bool IsForDistanceRange
    {
      get
      {
        bool result = false;
        IItem item = CurrentDatabase.GetItem(ItemID);

        if (item != null)
        {
          result = item.Parent.ID.ToString().Equals("{C00CAF07-98B3-4D00-9D3A-A80B5DC708FA}", StringComparison.OrdinalIgnoreCase);
        }

        return result;
      }
    }

    string m_Source;
    readonly ISheerResponse m_SheerResponse;
    readonly ISitecoreContext m_SitecoreContext;
    readonly IControlsUtilities m_ControlsUtilities;

    public string ItemID { get { return GetViewStateString("ItemID"); } set { SetViewStateString("ItemID", value); } }
    public string ItemLanguage { get { return GetViewStateString("ItemLanguage"); } set { SetViewStateString("ItemLanguage", value); } }
    public bool TrackModified { get { return GetViewStateBool("TrackModified", true); } set { SetViewStateBool("TrackModified", value, true); } }
    public override string Value
    {
      get
      {
        return base.Value;
      }
      // Only a changed value sets TrackModified and, during a client event, flags the client page
      // as modified; the base value is assigned in every case.
      set
      {
        if (value != base.Value)
        {
          TrackModified = true;
          if (Sitecore.Context.ClientPage.IsEvent)
          {
            Sitecore.Context.ClientPage.Modified = true;
          }
        }
        base.Value = value;
      }
    }

    public string Source
    {
      get { return Sitecore.StringUtil.GetString(m_Source); }
      // Stores the path built by the utilities, and overwrites Separator only when that call
      // returns a non-null separator; otherwise the earlier or default ", " remains.
      set
      {
        string separator;
        m_Source = m_ControlsUtilities.BuildSourcePath(value, out separator);
        if (separator != null)
        {
          Separator = separator;
        }
      }
    }

    public string Separator { get { return GetViewStateString("separator", ", "); } set { SetViewStateString("separator", value); } }

    #region Constructors

    public CustomRangePicker()
    {
      Class = "scContentControl";
      Activation = true;
      Labels = LocalizedStringFetcherFactory.GetDefault();
      m_SitecoreContext = new SitecoreContextWrapper();
      m_SheerResponse = new SheerResponseWrapper();
      m_ControlsUtilities = new ControlsUtilities();
    }

    #endregion

    /// <summary>
    /// Change events are matched by source ID against the checkbox and the list; change events from
    /// other controls, and all other messages, go only to the base handler, which runs after either
    /// branch.
    /// </summary>
    public override void HandleMessage(Message p_Message)
    {
      Precondition.NotNull(() => p_Message);

      s_Logger.TraceEntering("HandleMessage");

      if (SitecoreUtilities.IsChangeEvent(p_Message))
      {
        string sourceId = SitecoreUtilities.GetEventSource(p_Message);
        if (sourceId == GetDateCheckbox().ID)
        {
          HandleIsDateChanged();
        }
        else if (sourceId == GetCustomRangesList().ID)
        {
          HandleRangeChanged();
        }
      }

      base.HandleMessage(p_Message);

      s_Logger.TraceExiting("HandleMessage");
    }

    protected override void OnLoad(EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnLoad");

      // Building and filling happen only outside client events, so a postback does not reset the
      // checkbox and list to the state implied by Value.
      if (!m_SitecoreContext.ClientPage.IsEvent)
      {
        // Create framework's subcontrols
        CreateSubControls();

        // Set framework's subcontrols data
        LoadSubControlsData();
      }

      // This check runs on every load, events included, so the checkbox is hidden and a stored
      // "NoRange" becomes the empty string each time.
      if (IsForDistanceRange)
      {
        GetDateCheckbox().Visible = false;
        if (Value == "NoRange")
        {
          Value = DISTANCE_RANGE_EMPTY_VALUE;
        }
      }

      base.OnLoad(p_Args);
      s_Logger.TraceExiting("OnLoad");
    }

    protected ListItem[] GetCustomRangeItems()
    {
      s_Logger.TraceEntering("GetCustomRangeItems");

      // A checked box selects the first template ID and an unchecked box selects the second; the
      // query then matches every item below /Sitecore whose template ID equals it.
      string currentTemplateId = GetDateCheckbox().Checked
                                   ? "{0B9BE4D3-6858-444F-A485-01DA448004BA}"
                                   : "{54D8C7E3-7999-47D1-B3D2-A4ED8BC17E95}";

      IEnumerable<ListItem> result = ConvertToListItems(CurrentDatabase.SelectItems("/Sitecore//*[@@Templateid='" + currentTemplateId + "']"));

      s_Logger.TraceExiting("GetCustomRangeItems");
      return result.ToArray();
    }

    Checkbox GetDateCheckbox()
    {
      return FindControl(GetID("Is Date")) as Checkbox;
    }

    DropDownList GetCustomRangesList()
    {
      return FindControl(GetID("Ranges")) as DropDownList;
    }

    private void CreateSubControls()
    {
      s_Logger.TraceEntering("CreateSubControls");

      CreateDateSubControl();
      CreateRangeSubControl();

      s_Logger.TraceExiting("CreateSubControls");
    }

    private void CreateRangeSubControl()
    {
      var controlWrapper = new HtmlGenericControl("div");
      Controls.Add(controlWrapper);

      var span = new HtmlGenericControl("span");
      controlWrapper.Controls.Add(span);

      var literal = new Literal(Labels["Select Ranges"]);
      span.Controls.Add(literal);

      var rangesList = new DropDownList
      {
        ID = GetID("Ranges"),
        Disabled = Disabled,
        ItemLanguage = ItemLanguage,
        Change = "event:change"
      };

      controlWrapper.Controls.Add(rangesList);
    }

    private void CreateDateSubControl()
    {
      var controlWrapper = new HtmlGenericControl("div");
      Controls.Add(controlWrapper);

      var isDate = new Checkbox
      {
        ID = GetID("is Date"),
        Disabled = Disabled,
        Change = "event:change"
      };

      controlWrapper.Controls.Add(isDate);

      var span = new HtmlGenericControl("span");
      controlWrapper.Controls.Add(span);

      var literal = new Literal(Labels["Select IsDate"]);
      span.Controls.Add(literal);

      if (IsForDistanceRange)
      {
        span.Visible = false;
      }
    }

    void LoadSubControlsData()
    {
      s_Logger.TraceEntering("LoadSubControlsData");

      // Empty or "NoRange" gives an unchecked box and "NoDateRange" gives a checked one. Any other
      // value is read as an item ID: the box is checked when that item's template matches the one
      // GetCustomRangeItems uses for a checked box. An ID that no longer resolves clears Value and
      // leaves the box unchecked.
      if (string.Equals(Value, "NoRange") || String.IsNullOrEmpty(Value))
      {
        SetSubControlData(false);
      }
      else if (string.Equals(Value, "NoDateRange"))
      {
        SetSubControlData(true);
      }
      else
      {
        var current = CurrentDatabase.GetItem(Value);
        if (current != null)
        {
          var currentTemplateId = new ID(current.TemplateID);
          bool isDate = currentTemplateId == new ID("{0B9BE4D3-6858-444F-A485-01DA448004BA}");
          SetSubControlData(isDate);
        }
        else
        {
          Value = String.Empty;
          SetSubControlData(false);
        }
      }

      s_Logger.TraceExiting("LoadSubControlsData");
    }

    /// <summary>
    /// The checkbox is set first because both GetEmptyHeaderCaption and GetCustomRangeItems read
    /// it; the list value is assigned last so that it can match an item that was just loaded.
    /// </summary>
    void SetSubControlData(bool p_IsDate)
    {
      GetDateCheckbox().Checked = p_IsDate;
      GetCustomRangesList().EmptyValueHeader = GetEmptyHeaderCaption();

      LoadRangeList();

      GetCustomRangesList().Value = Value;
    }

    IEnumerable<ListItem> ConvertToListItems(IEnumerable<IItem> p_Items)
    {
      s_Logger.TraceEntering("ConvertToListItems");
      var result = m_ControlsUtilities.ConvertToListItems(p_Items);
      s_Logger.TraceExiting("ConvertToListItems");
      return result;
    }

    private void HandleIsDateChanged()
    {
      s_Logger.TraceEntering("HandleIsDateChanged");

      GetCustomRangesList().EmptyValueHeader = GetEmptyHeaderCaption();
      LoadRangeList();
      // Value is reset to the marker for the new checkbox state, and the refresh re-renders the
      // reloaded list on the client.
      GetCustomRangesList().Value = GetEmptyHeaderCaption();
      Value = GetDateCheckbox().Checked ? "NoDateRange" : "NoRange";

      m_SheerResponse.Refresh(GetCustomRangesList());

      s_Logger.TraceExiting("HandleIsDateChanged");
    }

    private void HandleRangeChanged()
    {
      // Choosing the empty header leaves the list value empty, and that is replaced with the
      // marker for the current box state; for example, a checked box with the header selected
      // stores "NoDateRange" in Value.
      if (String.IsNullOrEmpty(GetCustomRangesList().Value))
      {
        GetCustomRangesList().Value = GetDateCheckbox().Checked ? "NoDateRange" : "NoRange";
      }

      Value = GetCustomRangesList().Value;
    }

    void LoadRangeList()
    {
      s_Logger.TraceEntering("LoadRangeList");

      ListItem[] items = GetCustomRangeItems();
      // Entries are sorted by their header text before being placed in the list.
      GetCustomRangesList().SetItems(items.OrderBy(item => item.Header).ToArray());

      s_Logger.TraceExiting("LoadRangeList");
    }

    string GetEmptyHeaderCaption()
    {
      // For distance ranges the caption stays the empty string; otherwise the label depends on the
      // checkbox.
      string result = DISTANCE_RANGE_EMPTY_VALUE;

      if (!IsForDistanceRange)
      {
        result = GetDateCheckbox().Checked ? Labels["Automatic date ranges definition"] : Labels["Automatic ranges definition"];
      }

      return result;
    }
  }
}
