/*
 * Renders a content editor field where an editor turns automatic boosting on and sets boosting
 * values for each profile, keeping the whole setting as one XML-serialized state string in Value.
 * On a request that is not a client event, OnInit builds a checkbox and a profiles panel from the
 * deserialized Value, or shows a notice label when analytics are disabled. Change messages reach
 * HandleMessage, which reads the checkbox and number inputs back through FindControl, rebuilds the
 * state and serializes it into Value again. Sub-controls are created and later found by IDs built
 * through GetID, so both sides must use the same ID scheme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Aldevel.Analytics;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.State;
using Aldevel.UI.Helpers;
using Sitecore;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using Control = Sitecore.Web.UI.HtmlControls.Control;
using Label = Sitecore.Web.UI.HtmlControls.Label;
using Panel = Sitecore.Web.UI.HtmlControls.Panel;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AutomaticBoostingPicker : AldevelControl
  {
    private const string CHECKBOX_ID = "scAutomaticBoostingCheckbox";
    private const string GLOBAL_BOOSTING_CONTAINER_ID = "scGlobalBoostingContainer";
    private const string PROFILES_CONTAINER_ID = "scProfilesContainer";
    private const string PROFILE_CHECKBOX_NAME = "scProfileCheckbox";

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IAnalyticsHelper m_AnalyticsHelper;
    private readonly IProfilesQueryBuilder m_ProfilesQueryBuilder;
    private readonly IProfilePanelControlFactory<ProfileState> m_ProfilePanelControlFactory;

    /// <summary>
    /// Stored in view state so it survives postbacks; the Value setter sets it whenever a different
    /// value is assigned.
    /// </summary>
    public bool TrackModified
    {
      get { return GetViewStateBool("TrackModified"); }
      set { SetViewStateBool("TrackModified", value); }
    }

    public override string Value
    {
      get { return base.Value; }
      set
      {
        // The field is marked modified only when the value actually changes, and the page is only
        // flagged as modified during a client event.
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

    /// <summary>
    /// These look the control up on every call and yield null if it was never created, as happens
    /// when analytics are disabled.
    /// </summary>
    private Checkbox EnableBoostingCheckbox
    {
      get { return FindControl(GetID(CHECKBOX_ID)) as Checkbox; }
    }

    private Panel GlobalBoostingContainer
    {
      get { return FindControl(GetID(GLOBAL_BOOSTING_CONTAINER_ID)) as Panel; }
    }

    private Panel ProfilesContainer
    {
      get { return FindControl(GetID(PROFILES_CONTAINER_ID)) as Panel; }
    }

    public AutomaticBoostingPicker()
    {
      m_ProfilesQueryBuilder = new ProfilesQueryBuilder();
      m_SitecoreContext = new SitecoreContextWrapper();
      m_AnalyticsHelper = new AnalyticsHelper();
      m_ProfilePanelControlFactory = new AutomaticBoostingProfilePanelControlFactory(Labels);
    }

    public override void HandleMessage(Message p_Message)
    {
      if (SitecoreUtilities.IsChangeEvent(p_Message))
      {
        // Get the control that was modified and rebuild the init value.
        string source = SitecoreUtilities.GetEventSource(p_Message);
        // With no event source the message is ignored and Value stays unchanged.
        if (string.IsNullOrEmpty(source))
        {
          return;
        }

        // The state is rebuilt entirely from the current inputs. When boosting is disabled,
        // Profiles stays empty, so the serialized value drops all per-profile settings.
        AutomaticBoostingState state = new AutomaticBoostingState
        {
          Enabled = EnableBoostingCheckbox.Checked,
          Profiles = new List<ProfileState>()
        };
        if (state.Enabled)
        {
          // A missing number input reads as an empty string and a missing profile checkbox reads
          // as unselected.
          foreach (IItem profile in GetProfiles())
          {
            ProfileState profileState = new ProfileState
            {
              Name = profile.Name,
              Selected = IsProfileSelected(profile.Name),
              BoostingInfluence = GetNumberProfileValue(profile.Name, "boostingInfluenceInput"),
              BoostingWeightRange = GetNumberProfileValue(profile.Name, "boostingWeightRangeInput"),
              DominantKeysBoostingInfluence = GetNumberProfileValue(profile.Name, "dominantKeyInfluenceInput")
            };
            state.Profiles.Add(profileState);
          }
        }

        // Profile panels are rebuilt only when the main checkbox or a profile checkbox changes.
        // Profile checkbox IDs are the profile name plus PROFILE_CHECKBOX_NAME, hence the
        // substring test. A change to a number input only updates Value.
        if (source == EnableBoostingCheckbox.ID || source.Contains(PROFILE_CHECKBOX_NAME))
        {
          SetControlVisibility(ProfilesContainer, state.Enabled);
          ProfilesContainer.Controls.Clear();
          if (state.Enabled)
          {
            foreach (IItem profile in GetProfiles())
            {
              // Single expects exactly one state per profile name, compared case-insensitively.
              // The list was filled from the same query just above.
              Panel profilePanel = GetProfilePanel(profile, state.Profiles.Single(prof => prof.Name.Equals(profile.Name, StringComparison.OrdinalIgnoreCase)));
              ProfilesContainer.Controls.Add(profilePanel);
            }
          }

          // Refreshes the outer container so the client receives the rebuilt panels and the new
          // visibility.
          SheerResponse.Refresh(GlobalBoostingContainer);
        }

        // Goes through the Value setter, so a changed state also sets TrackModified and the page's
        // modified flag.
        Value = StateSerializer.SerializeToXmlString(state);
      }
    }

    protected override void OnInit(EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnInit");

      base.OnInit(p_Args);

      // Sub-controls are built only on requests that are not client events.
      if (!Sitecore.Context.ClientPage.IsEvent)
      {
        if (m_AnalyticsHelper.AreAnalyticsEnabled())
        {
          CreateSubControls();
        }
        else
        {
          Label disabledInfoLabel = new Label
          {
            Header = Labels["The Automatic Boosting feature is unavailable because Sitecore's DMS is currently not installed."]
          };
          Controls.Add(disabledInfoLabel);
        }
      }

      s_Logger.TraceExiting("OnInit");
    }

    private void CreateSubControls()
    {
      s_Logger.TraceEntering("CreateSubControls");

      AutomaticBoostingState state;
      try
      {
        // A null result and unreadable XML both fall back to a default state; unreadable XML is
        // also logged as a warning.
        state = StateSerializer.DeserializeFromXmlString<AutomaticBoostingState>(Value) ?? new AutomaticBoostingState();
      }
      catch (Exception e)
      {
        s_Logger.Warn("State of the Automatic Boosting picker is invalid. It will use the default state instead.", e);
        state = new AutomaticBoostingState();
      }

      Panel container = new PageEditorPanel { ID = GetID(GLOBAL_BOOSTING_CONTAINER_ID) };

      HtmlGenericControl checkboxContainer = CreateCheckboxContainer(state);
      container.Controls.Add(checkboxContainer);

      Panel profilesContainer = CreateProfilesContainer(state);
      container.Controls.Add(profilesContainer);

      Controls.Add(container);

      s_Logger.TraceExiting("CreateSubControls");
    }

    private HtmlGenericControl CreateCheckboxContainer(AutomaticBoostingState p_State)
    {
      HtmlGenericControl container = new HtmlGenericControl("div");

      // The change handler raises the message that HandleMessage processes.
      Checkbox enableBoostingCheckbox = new Checkbox
      {
        Change = "event:change",
        ID = GetID(CHECKBOX_ID),
        Checked = p_State.Enabled,
        ToolTip = Labels["Enable automatic boosting tooltip."]
      };
      HtmlGenericControl enableBoostingCheckboxLabel = new HtmlGenericControl("span");
      enableBoostingCheckboxLabel.Controls.Add(new Sitecore.Web.UI.HtmlControls.Literal(Labels["Enable automatic boosting"]));

      container.Controls.Add(enableBoostingCheckbox);
      container.Controls.Add(enableBoostingCheckboxLabel);

      return container;
    }

    private Panel CreateProfilesContainer(AutomaticBoostingState p_State)
    {
      Panel profilesContainer = new PageEditorPanel { ID = GetID(PROFILES_CONTAINER_ID) };

      // The container is hidden, not left empty, when boosting is off. Its profile panels are
      // still built.
      SetControlVisibility(profilesContainer, p_State.Enabled);

      foreach (IItem profile in GetProfiles())
      {
        // A profile with no stored state, such as one added after the value was saved, gets a
        // default ProfileState.
        ProfileState profileState = p_State.Profiles.SingleOrDefault(prof => prof.Name.Equals(profile.Name, StringComparison.OrdinalIgnoreCase)) ?? new ProfileState();
        profilesContainer.Controls.Add(GetProfilePanel(profile, profileState));
      }

      return profilesContainer;
    }

    private Panel GetProfilePanel(IItem p_Profile, ProfileState p_State)
    {
      // The panel ID comes from GetID(profile name). The read-back helpers below look up inputs by
      // GetID(profile name + suffix), so the factory's input IDs must follow that pattern for
      // values to be read.
      return m_ProfilePanelControlFactory.CreateProfilePanel(GetID(p_Profile.Name), p_Profile, p_State);
    }

    private IEnumerable<IItem> GetProfiles()
    {
      return m_SitecoreContext.GetCurrentDatabase().SelectItems(m_ProfilesQueryBuilder.BuildProfilesQuery());
    }

    private string GetNumberProfileValue(string p_ProfileName, string p_SpecificNumber)
    {
      string returnValue = "";
      // Returns an empty string rather than null when the input is not found.
      Number control = FindControl(GetID(p_ProfileName + p_SpecificNumber)) as Number;
      if (control != null)
      {
        returnValue = control.Value;
      }

      return returnValue;
    }

    private bool IsProfileSelected(string p_ProfileName)
    {
      bool selected = false;

      Checkbox control = FindControl(GetID(p_ProfileName + PROFILE_CHECKBOX_NAME)) as Checkbox;
      if (control != null)
      {
        selected = control.Checked;
      }

      return selected;
    }

    /// <summary>
    /// One logger for the declaring type, shared by all instances.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
