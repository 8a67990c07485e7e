/*
 * Shows a Sitecore content-editor field as one drop-down list of facet items and stores the chosen
 * facet as the control's value. On the first load outside a client event, it builds a div that
 * holds the drop-down. It fills the list with facet items whose Parameters name exactly one field
 * that is neither numeric nor date, sorts them by header and selects the current value. Later
 * change events raised by the drop-down reach HandleMessage, which copies the drop-down's value
 * into Value. ItemID, ItemLanguage, TrackModified and Separator are kept in view state, while
 * Source is kept in a plain field.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.Controls.BaseControls;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Strings;
using Aldevel.UI.Controls.Helpers;
using Aldevel.UI.Core;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Templates;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Controls
{
  public class FacetPicker : Sitecore.Web.UI.HtmlControls.Control
  {
    protected static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    protected ISitecoreContext SitecoreContext { get; private set; }
    protected ISitecoreHelper SitecoreHelper { get; private set; }
    protected IControlsUtilities ControlsUtilities { get; private set; }
    protected IFieldHelper FieldHelper { get; private set; }
    protected ITemplateManager TemplateManager { get; private set; }
    protected ILocalizedStringFetcher Labels { get; private set; }

    protected IDatabaseWrapper CurrentDatabase
    {
      get
      {
        return SitecoreContext.GetCurrentDatabase();
      }
    }

    public string ItemID
    {
      get
      {
        return GetViewStateString("ItemID");
      }
      set
      {
        SetViewStateString("ItemID", value);
      }
    }

    public string ItemLanguage
    {
      get
      {
        return GetViewStateString("ItemLanguage");
      }
      set
      {
        SetViewStateString("ItemLanguage", value);
      }
    }

    public bool TrackModified
    {
      get
      {
        // When view state holds no entry, the getter reports true.
        return GetViewStateBool("TrackModified", true);
      }

      set
      {
        SetViewStateBool("TrackModified", value, true);
      }
    }

    private string m_Source;

    public override string Value
    {
      get
      {
        return base.Value;
      }
      set
      {
        // Only a real change sets TrackModified and, during a client event, marks the page as
        // modified. Assigning the same value leaves both flags alone, and so do assignments made
        // outside an event, such as during the initial load.
        if (value != Value)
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
      get
      {
        return Sitecore.StringUtil.GetString(m_Source);
      }

      set
      {
        string separator;
        // BuildSourcePath returns the path and may hand back a separator through the out
        // parameter. Only a non-null separator replaces the stored one, so otherwise Separator
        // keeps its view-state value or its default of ", ".
        m_Source = ControlsUtilities.BuildSourcePath(value, out separator);

        if (separator != null)
        {
          Separator = separator;
        }
      }
    }

    public string Separator
    {
      get
      {
        return GetViewStateString("separator", ", ");
      }

      set
      {
        SetViewStateString("separator", value);
      }
    }

    private readonly ISitecoreEventsUtilities m_SitecoreEventsUtilities;

    public FacetPicker()
    {
      Class = "scContentControl";
      Activation = true;

      // The collaborators are set here before any property setter can run, which matters because
      // the Source setter calls ControlsUtilities.
      SitecoreHelper = new SitecoreHelper();
      Labels = StaticControlsServiceFetcher.GetService<ILocalizedStringFetcher>();
      SitecoreContext = new SitecoreContextWrapper();
      TemplateManager = new TemplateManagerWrapper();
      m_SitecoreEventsUtilities = StaticControlsServiceFetcher.GetService<ISitecoreEventsUtilities>();
      ControlsUtilities = new ControlsUtilities();
      FieldHelper = new FieldHelper();
    }

    /// <summary>
    /// Handles a message sent by the content editor.
    /// </summary>
    /// <param name="p_Message">The message received.</param>
    public override void HandleMessage(Message p_Message)
    {
      Precondition.NotNull(p_Message, () => p_Message);

      s_Logger.TraceEntering("HandleMessage");

      // The event source is compared with the ID given to the drop-down in CreateSubControls. Only
      // change events from this control's own list update Value, and every message still goes on
      // to the base handler.
      if (m_SitecoreEventsUtilities.IsChangeEvent(p_Message) && m_SitecoreEventsUtilities.GetEventSource(p_Message) == GetFacetDropDownList().ID)
      {
        Value = GetFacetDropDownList().Value;
      }

      base.HandleMessage(p_Message);

      s_Logger.TraceExiting("HandleMessage");
    }

    protected DropDownList GetFacetDropDownList()
    {
      // The as cast gives null when no DropDownList with this ID is found among the child
      // controls.
      return FindControl(GetID("facet")) as DropDownList;
    }

    protected override void OnLoad(System.EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnLoad");

      // The drop-down is created and filled only when the page is not handling a client event, so
      // this happens once per rendering rather than on every event.
      if (!SitecoreContext.ClientPage.IsEvent)
      {
        CreateSubControls();
        LoadFacetList();
      }

      base.OnLoad(p_Args);

      s_Logger.TraceExiting("OnLoad");
    }

    /// <summary>
    /// Loads the list of facets that are not tagged as numerical or date.
    /// </summary>
    protected virtual void LoadFacetList()
    {
      s_Logger.TraceEntering("LoadFacetList");

      // Selects every item below the facets folder that has the given template ID, then keeps only
      // those that IsString accepts.
      var nonNumericalNonDateFacets = CurrentDatabase.SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']").Where(item => IsString(item));
      var items = new List<ListItem>(ConvertToListItems(nonNumericalNonDateFacets));

      // Items are ordered by Header, the text the user sees, before they are handed to the list.
      GetFacetDropDownList().SetItems(items.OrderBy(item => item.Header).ToArray(), true);

      // The stored value is applied after the items are set, so the matching entry is the one
      // shown as selected.
      GetFacetDropDownList().Value = Value;

      s_Logger.TraceExiting("LoadFacetList");
    }

    /// <summary>
    /// Converts a list of <see cref="IItem"/> to a list of <see cref="ListItem"/>.
    /// </summary>
    /// <param name="p_Items">The list of item to convert.</param>
    protected IEnumerable<ListItem> ConvertToListItems(IEnumerable<IItem> p_Items)
    {
      s_Logger.TraceEntering("ConvertToListItems");

      var listItems = ControlsUtilities.ConvertToListItems(p_Items);

      s_Logger.TraceExiting("ConvertToListItems");

      return listItems;
    }

    private void CreateSubControls()
    {
      s_Logger.TraceEntering("CreateSubControls");

      var panel = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
      Controls.Add(panel);

      var facetDropDownList = new DropDownList();
      panel.Controls.Add(facetDropDownList);

      // This ID must stay equal to the one GetFacetDropDownList looks up and HandleMessage
      // compares against.
      facetDropDownList.ID = GetID("facet");
      facetDropDownList.Disabled = Disabled;
      facetDropDownList.ItemLanguage = ItemLanguage;

      // Makes the drop-down raise a change message on selection, which HandleMessage turns into a
      // new Value.
      facetDropDownList.Change = "event:change";

      s_Logger.TraceExiting("CreateSubControls");
    }

    private bool IsString(IItem p_Item)
    {
      var isString = true;
      // Splits Parameters on commas and drops empty entries. For example, "price" gives one entry
      // that is checked further, "a,b" gives two and is rejected, and an empty value gives none
      // and is rejected.
      var parameters = p_Item.GetFieldValue("Parameters").Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

      if (parameters.Count() == 1)
      {
        var fieldType = FieldHelper.FindFieldTypeByName(CurrentDatabase, parameters.First());
        // If no field type is found for the name, the facet stays accepted as a string facet.
        if (!string.IsNullOrEmpty(fieldType))
        {
          isString = !FieldHelper.IsFieldNumericalType(fieldType) &&
                     !FieldHelper.IsFieldDateType(fieldType);
        }
      }
      else
      {
        isString = false;
      }

      return isString;
    }
  }
}
