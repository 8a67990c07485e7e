/*
 * Renders a content-editor field for automatic boosting. The field is an enable checkbox plus one
 * panel per profile item that the profiles query returns, and the field's Value holds an
 * AutomaticBoostingState serialized as XML. On first load, OnInit shows an unavailability label
 * when analytics are off. Otherwise it builds the controls from the deserialized Value, falling
 * back to a default state if that Value is invalid. On each change message, HandleMessage reads
 * the live checkbox and number inputs into a fresh state, rebuilds the profile panels when the
 * enable checkbox or a profile checkbox fired, and serializes the state back into Value.
 * Sub-controls are found again by IDs built with GetID from the constants and profile names, so
 * creation and lookup must agree on those IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.Controls.BaseControls;
using Aldevel.UI.Controls.Controls.Helpers;
using Aldevel.UI.Controls.Extensions;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.State;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Controls
{
  /// <summary>
  /// This class represents a field picker control for the automatic boosting.
  /// </summary>
  public class AutomaticBoostingPicker : AldevelControl
  {
    #region Constants

    private const string CHECKBOX_ID = "scAutomaticBoostingCheckbox";
    private const string GLOBAL_BOOSTING_CONTAINER_ID = "scGlobalBoostingContainer";
    private const string PROFILES_CONTAINER_ID = "scProfilesContainer";
    /// <summary>
    /// Suffix appended to a profile name to form that profile's checkbox ID; HandleMessage also
    /// looks for it as a substring of the event source to tell that a profile checkbox fired.
    /// </summary>
    private const string PROFILE_CHECKBOX_NAME = "scProfileCheckbox";

    #endregion

    #region Fields

    #region Static fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ISitecoreEventsUtilities m_SitecoreEventsUtilities;
    private readonly IStateSerializer m_StateSerializer;
    private readonly IAnalyticsHelper m_AnalyticsHelper;
    private readonly IProfilesQueryBuilder m_ProfilesQueryBuilder;
    private readonly IProfilePanelControlFactory<ProfileState> m_ProfilePanelControlFactory;

    #endregion

    #region Properties

    /// <summary>
    /// Kept in view state so it survives round trips; the Value setter sets it to true whenever a
    /// different value is assigned.
    /// </summary>
    public bool TrackModified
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

    public override string Value
    {
      get
      {
        return base.Value;
      }
      set
      {
        // Only a real change marks the field modified, and during a client event the whole page is
        // flagged as modified as well; assigning an identical string leaves both flags untouched.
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

    #region Private properties

    /// <summary>
    /// Looked up by ID on every access, so these return null when the controls were never created,
    /// for example when analytics were disabled in OnInit.
    /// </summary>
    private Checkbox EnableBoostingCheckbox
    {
      get
      {
        return FindControl(GetID(CHECKBOX_ID)) as Checkbox;
      }
    }

    private Panel GlobalBoostingContainer
    {
      get
      {
        return FindControl(GetID(GLOBAL_BOOSTING_CONTAINER_ID)) as Panel;
      }
    }

    private Panel ProfilesContainer
    {
      get
      {
        return FindControl(GetID(PROFILES_CONTAINER_ID)) as Panel;
      }
    }

    #endregion

    #endregion

    #region Constructor

    public AutomaticBoostingPicker()
    {
      m_ProfilesQueryBuilder = new ProfilesQueryBuilder();
      m_SitecoreContext = new SitecoreContextWrapper();
      m_AnalyticsHelper = new AnalyticsHelper();
      // The factory receives Labels at construction time, so panel texts come from the same label
      // source as this control.
      m_ProfilePanelControlFactory = new AutomaticBoostingProfilePanelControlFactory(Labels);
      m_SitecoreEventsUtilities = new SitecoreEventsUtilities();
      m_StateSerializer = new StateSerializer();
    }

    #endregion

    #region Public methods

    public override void HandleMessage(Message p_Message)
    {
      // Messages that are not change events, or that have no source, leave the state and Value
      // untouched.
      if (!m_SitecoreEventsUtilities.IsChangeEvent(p_Message))
      {
        return;
      }

      string t_Sender = m_SitecoreEventsUtilities.GetEventSource(p_Message);
      if (String.IsNullOrEmpty(t_Sender))
      {
        return;
      }

      // The state is rebuilt from the controls on the page, not from Value; when boosting is
      // disabled, Profiles stays empty, so per-profile settings are dropped from the saved XML.
      AutomaticBoostingState t_State = new AutomaticBoostingState
      {
        Enabled = EnableBoostingCheckbox.Checked,
        Profiles = new List<ProfileState>()
      };

      if (t_State.Enabled)
      {
        foreach (IItem profile in GetProfiles())
        {
          var t_SitecoreProfileState = new ProfileState
          {
            Name = profile.Name,
            Selected = IsProfileSelected(profile.Name),
            BoostingInfluence = GetNumberProfileValue(profile.Name, "boostingInfluenceInput"),
            BoostingWeightRange = GetNumberProfileValue(profile.Name, "boostingWeightRangeInput"),
            DominantKeysBoostingInfluence = GetNumberProfileValue(profile.Name, "dominantKeyInfluenceInput")
          };
          t_State.Profiles.Add(t_SitecoreProfileState);
        }
      }

      // Only the enable checkbox or a profile checkbox triggers a rebuild of the panels; number
      // edits just update Value below.
      if (t_Sender == EnableBoostingCheckbox.ID || t_Sender.Contains(PROFILE_CHECKBOX_NAME))
      {
        SetControlVisibility(ProfilesContainer, t_State.Enabled);

        // Panels are cleared and recreated from the new state so they reflect what was just read
        // back.
        ProfilesContainer.Controls.Clear();

        if (t_State.Enabled)
        {
          foreach (IItem profile in GetProfiles())
          {
            // Single needs exactly one state whose name matches ignoring case; those states were
            // built from the GetProfiles call a few lines above.
            Panel profilePanel = GetProfilePanel(profile, t_State.Profiles.Single(prof => prof.Name.Equals(profile.Name, StringComparison.OrdinalIgnoreCase)));
            ProfilesContainer.Controls.Add(profilePanel);
          }
        }

        // The whole global container is refreshed so the client re-renders the changed visibility
        // and panels.
        SheerResponse.Refresh(GlobalBoostingContainer);
      }

      // Value is set last; its setter flags a modification only when the new XML differs from the
      // stored string.
      Value = m_StateSerializer.SerializeToXmlString(t_State);
    }

    protected override void OnInit(EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnInit");

      base.OnInit(p_Args);

      // Sub-controls are created only on the initial page load, not during event round trips.
      if (!Sitecore.Context.ClientPage.IsEvent)
      {
        if (!m_AnalyticsHelper.AreAnalyticsEnabled())
        {
          var t_UnavailableFeatureLabel = new Label
          {
            Header = Labels["The Automatic Boosting feature is unavailable because Sitecore's DMS is currently not installed."]
          };
          Controls.Add(t_UnavailableFeatureLabel);
        }
        else
        {
          CreateSubControls();
        }
      }

      s_Logger.TraceExiting("OnInit");
    }

    #endregion

    #region Private methods

    private void CreateSubControls()
    {
      s_Logger.TraceEntering("CreateSubControls");

      AutomaticBoostingState t_AutomaticBoostingState;

      try
      {
        // Both a null result and a deserialization exception lead to a default state.
        t_AutomaticBoostingState = m_StateSerializer.DeserializeFromXmlString<AutomaticBoostingState>(Value) ?? new AutomaticBoostingState();
      }
      catch (Exception ex)
      {
        s_Logger.Warn("State of the Automatic Boosting picker is invalid. It will use the default state instead.", ex);
        t_AutomaticBoostingState = new AutomaticBoostingState();
      }

      PageEditorPanel t_MainPanel = new PageEditorPanel
      {
        ID = GetID(GLOBAL_BOOSTING_CONTAINER_ID)
      };

      HtmlGenericControl t_CheckboxSubControl = CreateCheckboxContainer(t_AutomaticBoostingState);
      t_MainPanel.Controls.Add(t_CheckboxSubControl);

      Panel t_ProfilesSubControl = CreateProfilesContainer(t_AutomaticBoostingState);
      t_MainPanel.Controls.Add(t_ProfilesSubControl);

      Controls.Add(t_MainPanel);

      s_Logger.TraceExiting("CreateSubControls");
    }

    private HtmlGenericControl CreateCheckboxContainer(AutomaticBoostingState p_State)
    {
      var t_CheckboxContainer = new HtmlGenericControl("div");

      // Change = "event:change" makes the checkbox raise the change message that HandleMessage
      // handles.
      var t_Checkbox = new Checkbox
      {
        ID = GetID(CHECKBOX_ID),
        Checked = p_State.Enabled,
        ToolTip = Labels["Enable automatic boosting tooltip."],
        Change = "event:change"
      };

      var t_CheckboxLabel = new HtmlGenericControl("span");
      t_CheckboxLabel.Controls.Add(new Literal(Labels["Enable automatic boosting"]));

      t_CheckboxContainer.Controls.Add(t_Checkbox);
      t_CheckboxContainer.Controls.Add(t_CheckboxLabel);

      return t_CheckboxContainer;
    }

    private Panel CreateProfilesContainer(AutomaticBoostingState p_State)
    {
      var t_ProfilesContainer = new PageEditorPanel
      {
        ID = GetID(PROFILES_CONTAINER_ID)
      };
      // The container is hidden when boosting is disabled, but a panel is still created for every
      // profile.
      SetControlVisibility(t_ProfilesContainer, p_State.Enabled);

      foreach (IItem profile in GetProfiles())
      {
        // Profiles without saved state get a default ProfileState; SingleOrDefault throws if two
        // saved entries match one name ignoring case.
        ProfileState profileState = p_State.Profiles.SingleOrDefault(prof => prof.Name.Equals(profile.Name, StringComparison.OrdinalIgnoreCase)) ?? new ProfileState();

        t_ProfilesContainer.Controls.Add(GetProfilePanel(profile, profileState));
      }

      return t_ProfilesContainer;
    }

    private Panel GetProfilePanel(IItem p_Profile, ProfileState p_State)
    {
      // The lookups in IsProfileSelected and GetNumberProfileValue expect the panel's inputs to
      // carry IDs of the form GetID(profile name plus suffix).
      return m_ProfilePanelControlFactory.CreateProfilePanel(GetID(p_Profile.Name), p_Profile, p_State);
    }

    private IEnumerable<IItem> GetProfiles()
    {
      // The query runs against the current database on each call, so HandleMessage queries twice
      // when it rebuilds panels.
      return m_SitecoreContext.GetCurrentDatabase().SelectItems(m_ProfilesQueryBuilder.BuildProfilesQuery());
    }

    private string GetNumberProfileValue(string p_ProfileName, string p_SpecificNumber)
    {
      string result = "";
      // If no Number control exists under that ID, the result stays an empty string.
      var t_Member = FindControl(GetID(p_ProfileName + p_SpecificNumber)) as Number;
      if (t_Member != null)
      {
        result = t_Member.Value;
      }

      return result;
    }

    private bool IsProfileSelected(string p_ProfileName)
    {
      bool result = false;
      // If the checkbox is not found, the profile counts as not selected.
      var t_Profile = FindControl(GetID(p_ProfileName + PROFILE_CHECKBOX_NAME)) as Checkbox;
      if (t_Profile != null)
      {
        result = t_Profile.Checked;
      }

      return result;
    }

    #endregion

  }
}
