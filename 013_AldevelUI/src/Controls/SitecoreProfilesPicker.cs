/*
 * Presents an edit-form picker that shows one panel per analytics profile and keeps the user's
 * profile selection as an XML string in the control's Value. On a first, non-event request, OnInit
 * reads the stored XML, matches it to the profiles loaded from the current database, and builds a
 * scrolling panel for each one. When analytics are not enabled, it shows a message label instead.
 * On a later change event, HandleMessage reads each profile's checkbox, serializes the new
 * selection back into Value, and raises the modified flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Aldevel.UI.State;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using Control = Sitecore.Web.UI.HtmlControls.Control;

namespace Aldevel.UI.Controls
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SitecoreProfilesPicker : AldevelControl
  {
    private const Int32 MAXIMUM_HEIGHT_IN_PX = 400;
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly string m_ProfilesContainerID;
    private readonly string m_GlobalContainerID;
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IAnalyticsHelper m_AnalyticsHelper;
    private readonly IProfilesQueryBuilder m_ProfilesQueryBuilder;
    private readonly IProfilePanelControlFactory<SitecoreProfileState> m_ProfilePanelControlFactory;

    public Boolean TrackModified
    {
      get
      {
        return GetViewStateBool("TrackModified");
      }
      set
      {
        SetViewStateBool("TrackModified", value);
      }
    }

    /// <summary>
    /// Any change to the value marks the control modified, and during a client event it also marks
    /// the whole page modified. Assigning the same string leaves both flags as they are.
    /// </summary>
    public override String Value
    {
      get
      {
        return base.Value;
      }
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

    public SitecoreProfilesPicker()
    {
      m_ProfilesContainerID = Control.GetUniqueID("scProfilesContainer");
      m_GlobalContainerID = Control.GetUniqueID("scGlobalProfilesPickerContainer");
      m_ProfilesQueryBuilder = new ProfilesQueryBuilder();
      m_SitecoreContext = new SitecoreContextWrapper();
      m_AnalyticsHelper = new AnalyticsHelper();
      m_ProfilePanelControlFactory = new ProfilePanelControlFactory();
    }

    /// <summary>
    /// Only change messages that name a source control are handled. The state is rebuilt from the
    /// checkboxes now on the page, not merged with the previous XML.
    /// </summary>
    public override void HandleMessage(Message p_Message)
    {
      if (SitecoreUtilities.IsChangeEvent(p_Message) && !String.IsNullOrEmpty(SitecoreUtilities.GetEventSource(p_Message)))
      {
        // The query is deferred, so the profile items are loaded again and each checkbox is looked
        // up when ToList runs below.
        IEnumerable<SitecoreProfileState> selectedProfiles = from profile in GetProfiles()
                                                             select new SitecoreProfileState
                                                             {
                                                               Name = profile.Name,
                                                               Selected = IsProfileSelected(profile.Name)
                                                             };

        var newState = new SitecoreProfilesState
        {
          Profiles = selectedProfiles.ToList(),
        };

        Value = StateSerializer.SerializeToXmlString(newState);
      }
    }

    protected override void OnInit(EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnInit");
      base.OnInit(p_Args);

      // Sub-controls are built only on the first request. On event requests the page is expected
      // to restore them, so building them again would add duplicate controls.
      if (!Sitecore.Context.ClientPage.IsEvent)
      {
        if (m_AnalyticsHelper.AreAnalyticsEnabled())
        {
          CreateSubControls();
        }
        else
        {
          var message = new Label
          {
            Header = Labels["The Automatic Boosting feature is unavailable because Sitecore's DMS is currently not installed."]
          };

          Controls.Add(message);
        }
      }

      s_Logger.TraceExiting("OnInit");
    }

    private void CreateSubControls()
    {
      s_Logger.TraceEntering("CreateSubControls");
      SitecoreProfilesState state = GetCurrentState();

      var profilesContainer = new PageEditorPanel
      {
        ID = GetID(m_GlobalContainerID)
      };

      // The profile container is nested inside an outer panel, so the two IDs produced in the
      // constructor stay distinct.
      profilesContainer.Controls.Add(CreateProfilesContainer(state));
      Controls.Add(profilesContainer);
      s_Logger.TraceExiting("CreateSubControls");
    }

    private Panel CreateProfilesContainer(SitecoreProfilesState p_State)
    {
      var container = new PageEditorPanel
      {
        ID = GetID(m_ProfilesContainerID)
      };

      container.Style.Add("box-sizing", "border-box");
      container.Style.Add("overflow", "auto");
      // With a maximum height of 400, longer profile lists scroll inside the panel instead of
      // stretching the form.
      container.Style.Add("max-height", MAXIMUM_HEIGHT_IN_PX + "px");

      foreach (IItem profile in GetProfiles())
      {
        // Names are compared case-insensitively. A profile with no saved entry gets a fresh
        // default state. If the stored state held two entries whose names differ only by case,
        // SingleOrDefault would throw.
        SitecoreProfileState profileState = p_State.Profiles.SingleOrDefault(prof => prof.Name.Equals(profile.Name, StringComparison.OrdinalIgnoreCase)) ?? new SitecoreProfileState();
        container.Controls.Add(GetProfilePanel(profile, profileState));
      }

      return container;
    }

    private Panel GetProfilePanel(IItem p_Profile, SitecoreProfileState p_State)
    {
      return m_ProfilePanelControlFactory.CreateProfilePanel(GetID(p_Profile.Name), p_Profile, p_State);
    }

    private IEnumerable<IItem> GetProfiles()
    {
      return m_SitecoreContext.GetCurrentDatabase().SelectItems(m_ProfilesQueryBuilder.BuildProfilesQuery());
    }

    private Boolean IsProfileSelected(String p_ProfileName)
    {
      Boolean isSelected = false;
      // The ID is built the same way as in GetProfileCheckboxId. When no Checkbox with that ID is
      // found, the profile counts as not selected.
      var checkbox = FindControl(GetProfileCheckboxId(p_ProfileName)) as Checkbox;

      if (checkbox != null)
      {
        isSelected = checkbox.Checked;
      }

      return isSelected;
    }

    private String GetProfileCheckboxId(String p_ProfileName)
    {
      return GetID(p_ProfileName) + "scProfileCheckbox";
    }

    private SitecoreProfilesState GetCurrentState()
    {
      try
      {
        // Both a null result and malformed XML fall back to an empty state, so the picker still
        // renders with nothing selected.
        return StateSerializer.DeserializeFromXmlString<SitecoreProfilesState>(Value) ?? new SitecoreProfilesState();
      }
      catch (Exception e)
      {
        s_Logger.Warn("State of the Sitecore Profiles picker is invalid. It will use the default state instead.", e);
        return new SitecoreProfilesState();
      }
    }
  }
}
