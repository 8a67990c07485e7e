/*
 * Shows a drop-down of every item in the current database built on the template that a subclass
 * names, sorted by header, with an empty entry captioned from the subclass's label key. The list
 * is created and filled only on a non-event load. On later event round trips it is found again by
 * the same derived ID, and HandleMessage copies its value into this control's Value when it raises
 * the change event. Setting a different Value marks the control as modified, and during a client
 * event it also flags the page as modified.
 */
using System;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Controls.Helpers;
using Aldevel.UI.Core.Helpers;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Controls.BaseControls
{
  /// <summary>
  /// Drop-down of the range definitions based on one template; the empty entry means automatic
  /// ranges and shows the subclass's caption.
  /// </summary>
  public abstract class CustomRangePicker : AldevelControl
  {
    private const string RANGES_ID = "Ranges";

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ISitecoreEventsUtilities m_SitecoreEventsUtilities;
    private readonly IControlsUtilities m_ControlsUtilities;

    protected abstract string CustomRangeTemplateId { get; }

    protected abstract string EmptyHeaderCaptionKey { get; }

    public string ItemID
    {
      get { return GetViewStateString("ItemID"); }
      set { SetViewStateString("ItemID", value); }
    }

    public string ItemLanguage
    {
      get { return GetViewStateString("ItemLanguage"); }
      set { SetViewStateString("ItemLanguage", value); }
    }

    public bool TrackModified
    {
      get { return GetViewStateBool("TrackModified", true); }
      set { SetViewStateBool("TrackModified", value, true); }
    }

    public override string Value
    {
      get { return base.Value; }
      set
      {
        // Only a real change sets the modified flags; assigning the current value again leaves
        // them alone, though base.Value is written either way.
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

    protected CustomRangePicker()
    {
      m_SitecoreContext = new SitecoreContextWrapper();
      m_SitecoreEventsUtilities = StaticControlsServiceFetcher.GetService<ISitecoreEventsUtilities>();
      m_ControlsUtilities = StaticControlsServiceFetcher.GetService<IControlsUtilities>();
    }

    public override void HandleMessage(Message p_Message)
    {
      Precondition.NotNull(p_Message, () => p_Message);

      // Matching the event source against the list's ID keeps change events from other controls
      // from overwriting this value.
      if (m_SitecoreEventsUtilities.IsChangeEvent(p_Message) && m_SitecoreEventsUtilities.GetEventSource(p_Message) == GetRangesList().ID)
      {
        Value = GetRangesList().Value;
      }
      base.HandleMessage(p_Message);
    }

    protected override void OnLoad(EventArgs p_Args)
    {
      // The list is built only outside events, so later round trips don't add it or its items a
      // second time.
      if (!m_SitecoreContext.ClientPage.IsEvent)
      {
        var rangesList = new DropDownList
        {
          ID = GetID(RANGES_ID),
          Disabled = Disabled,
          ItemLanguage = ItemLanguage,
          Change = "event:change",
          EmptyValueHeader = Labels[EmptyHeaderCaptionKey]
        };
        Controls.Add(rangesList);

        // This searches every descendant of /sitecore whose template ID equals the subclass's
        // template.
        var items = m_SitecoreContext.GetCurrentDatabase().SelectItems("/sitecore//*[@@templateid='" + CustomRangeTemplateId + "']");
        rangesList.SetItems(m_ControlsUtilities.ConvertToListItems(items).OrderBy(item => item.Header).ToArray());
        // The value is set after SetItems so that the stored value can select one of the loaded
        // entries.
        rangesList.Value = Value;
      }
      base.OnLoad(p_Args);
    }

    private DropDownList GetRangesList()
    {
      return FindControl(GetID(RANGES_ID)) as DropDownList;
    }
  }
}
