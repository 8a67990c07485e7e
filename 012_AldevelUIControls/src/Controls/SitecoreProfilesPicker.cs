/*
 * Shows one panel per profile item returned by a database query and stores in Value, as XML, which
 * profiles are selected. When analytics are enabled and the request is not a client event, OnInit
 * builds a scrollable container and seeds each profile panel from the state deserialized out of
 * Value. On a change event, HandleMessage runs the query again, reads each profile's checkbox
 * through a name-derived ID and serializes the complete list back into Value. Without analytics,
 * only a label is added and no panels exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Analytics;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.Controls.BaseControls;
using Aldevel.UI.Controls.Controls.Helpers;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.State;
using Sitecore.Web;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Controls
{
    public class SitecoreProfilesPicker : AldevelControl
    {
        /// <summary>
        /// Height cap for the profiles container; taller content scrolls instead of growing the
        /// control.
        /// </summary>
        private const int MAXIMUM_HEIGHT_IN_PX = 400;
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(typeof (SitecoreProfilesPicker));
        private readonly string m_ProfilesContainerID;
        private readonly string m_GlobalContainerID;
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly ISitecoreEventsUtilities m_SitecoreEventsUtilities;
        private readonly IStateSerializer m_StateSerializer;
        private readonly IAnalyticsHelper m_AnalyticsHelper;
        private readonly IProfilesQueryBuilder m_ProfilesQueryBuilder;
        private readonly IProfilePanelControlFactory<SitecoreProfileState> m_ProfilePanelControlFactory;

        /// <summary>
        /// Kept in view state; the Value setter sets it to true on the first real change, and this
        /// class does not clear it.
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
                // Only a real change flags the control and, during a client event, the page as
                // modified; the value is stored either way.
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
            // Container IDs are generated once in the constructor and reused when
            // CreateSubControls and CreateProfilesContainer build the panels.
            m_ProfilesContainerID = Control.GetUniqueID("scProfilesContainer");
            m_GlobalContainerID = Control.GetUniqueID("scGlobalProfilesPickerContainer");
            m_SitecoreEventsUtilities = StaticControlsServiceFetcher.GetService<ISitecoreEventsUtilities>();
            m_StateSerializer = StaticControlsServiceFetcher.GetService<IStateSerializer>();
            m_ProfilesQueryBuilder = new ProfilesQueryBuilder();
            m_SitecoreContext = new SitecoreContextWrapper();
            m_AnalyticsHelper = new AnalyticsHelper();
            m_ProfilePanelControlFactory = new ProfilePanelControlFactory();
        }

        /// <summary>
        /// Rebuilds the whole state from the current query results instead of patching the stored
        /// one, so a profile the query no longer returns drops out of Value, and a profile whose
        /// checkbox cannot be found is saved as unselected.
        /// </summary>
        public override void HandleMessage(Message p_Message)
        {
            if (m_SitecoreEventsUtilities.IsChangeEvent(p_Message) && !string.IsNullOrEmpty(m_SitecoreEventsUtilities.GetEventSource(p_Message)))
            {
                List<SitecoreProfileState> profiles = GetProfiles().Select(profile => new SitecoreProfileState { Name = profile.Name, Selected = IsProfileSelected(profile.Name) }).ToList();
                SitecoreProfilesState state = new SitecoreProfilesState { Profiles = profiles };
                Value = m_StateSerializer.SerializeToXmlString(state);
            }
        }

        protected override void OnInit(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnInit");
            base.OnInit(p_Args);
            // Controls are only created on requests that are not client events, so change events
            // do not build a second set of panels.
            if (!Sitecore.Context.ClientPage.IsEvent)
            {
                if (m_AnalyticsHelper.AreAnalyticsEnabled())
                {
                    CreateSubControls();
                }
                else
                {
                    // The message is passed through Labels, keyed by its English text, before it
                    // is shown.
                    Control label = new Label { Header = Labels["The Automatic Boosting feature is unavailable because Sitecore's DMS is currently not installed."] };
                    Controls.Add(label);
                }
            }
            s_Logger.TraceExiting("OnInit");
        }

        private void CreateSubControls()
        {
            s_Logger.TraceEntering("CreateSubControls");

            SitecoreProfilesState state = GetCurrentState();
            Panel globalContainer = new PageEditorPanel { ID = GetID(m_GlobalContainerID) };
            Panel profilesContainer = CreateProfilesContainer(state);
            globalContainer.Controls.Add(profilesContainer);
            Controls.Add(globalContainer);
            s_Logger.TraceExiting("CreateSubControls");
        }

        private Panel CreateProfilesContainer(SitecoreProfilesState p_State)
        {
            Panel container = new PageEditorPanel { ID = GetID(m_ProfilesContainerID) };
            // Border-box sizing and auto overflow let the list scroll once its content passes the
            // maximum height.
            container.Style.Add("box-sizing", "border-box");
            container.Style.Add("overflow", "auto");
            container.Style.Add("max-height", MAXIMUM_HEIGHT_IN_PX + "px");
            foreach (var profile in GetProfiles())
            {
                // Saved entries are matched to profiles by name, ignoring case; a profile with no
                // saved entry gets a fresh default state, and SingleOrDefault throws if two saved
                // entries match the same name. Saved entries for profiles the query no longer
                // returns are ignored.
                SitecoreProfileState state = p_State.Profiles.SingleOrDefault(prof => prof.Name.Equals(profile.Name, StringComparison.OrdinalIgnoreCase)) ?? new SitecoreProfileState();
                container.Controls.Add(GetProfilePanel(profile, state));
            }
            return container;
        }

        private Panel GetProfilePanel(Framework.Items.IItem p_Profile, SitecoreProfileState p_State)
        {
            return m_ProfilePanelControlFactory.CreateProfilePanel(GetID(p_Profile.Name), p_Profile, p_State);
        }

        private IEnumerable<Framework.Items.IItem> GetProfiles()
        {
            return m_SitecoreContext.GetCurrentDatabase().SelectItems(m_ProfilesQueryBuilder.BuildProfilesQuery());
        }

        /// <summary>
        /// Returns false when no control has the expected ID or when that control is not a
        /// Checkbox.
        /// </summary>
        private bool IsProfileSelected(string p_ProfileName)
        {
            bool profileIsSelected = false;
            var profileCheckbox = FindControl(GetProfileCheckboxId(p_ProfileName)) as Checkbox;
            if (profileCheckbox != null)
            {
                profileIsSelected = profileCheckbox.Checked;
            }
            return profileIsSelected;
        }

        private string GetProfileCheckboxId(string p_ProfileName)
        {
            // The checkbox ID is GetID(name) followed directly by "scProfileCheckbox", with no
            // separator between them.
            return GetID(p_ProfileName) + "scProfileCheckbox";
        }

        /// <summary>
        /// When deserialization returns null or throws, an empty state is used, so every profile
        /// panel starts from a default state; the exception is logged as a warning.
        /// </summary>
        private SitecoreProfilesState GetCurrentState()
        {
            try
            {
                return m_StateSerializer.DeserializeFromXmlString<SitecoreProfilesState>(Value) ?? new SitecoreProfilesState();
            }
            catch (Exception exception)
            {
                s_Logger.Warn("State of the Sitecore Profiles picker is invalid. It will use the default state instead.", exception);
                return new SitecoreProfilesState();
            }
        }
    }
}
