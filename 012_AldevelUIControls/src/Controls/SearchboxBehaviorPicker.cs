/*
 * Builds and maintains a Sitecore editor control that picks one of three search box behaviors
 * (query suggestions, search as you type, or none) and keeps the choice, its delays and its add-on
 * flags as an XML-serialized state in the control's Value. On the first, non-event request, OnInit
 * builds the radio buttons and then nests a property panel inside two of them, seeding every field
 * from the deserialized Value. On later Sheer messages, HandleMessage rebuilds a state by reading
 * the radio buttons, numeric inputs and checkboxes back through ID lookups. It toggles which
 * property fields are editable and writes the new state back into Value. The license manager
 * additionally gates the ML suggestion checkbox.
 */
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Controls.Controls.BaseControls;
using Aldevel.UI.Controls.Controls.Helpers;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.State;
using System;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Controls
{
    [Obsolete("See Aldevel.UIBase.SearchboxBehaviorPicker instead.")]
    public class SearchboxBehaviorPicker : AldevelControl
    {
        /// <summary>
        /// ID suffixes below are passed through GetID to form the actual control IDs, and the
        /// getters at the end look them up again the same way.
        /// </summary>
        private const string NO_SUGGESTIONS_RADIO_BUTTON_ID = "scNoSuggestionsRadioButtonId";
        private const string GLOBAL_SEARCH_BOX_BEHAVIOR_CONTAINER_ID = "scGlobalQueryBoxBehaviorContainer";
        private const string OMNIBOX_RADIO_BUTTON_ID = "scOmniboxRadioButtonId";
        private const string OMNIBOX_PROPERTIES_CONTAINER_ID = "scOmniboxPropertiesContainerId";
        private const string OMNIBOX_ENABLE_TOP_QUERY_ADDON_CONTROL_ID = "scEnableTopQueryAddonId";
        private const string OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_CONTROL_ID = "scEnableMLQuerySuggestAddonId";
        private const string PROPERTY_PANELS_PADDING = "4px 0 0 20px";

        /// <summary>
        /// Shared by all three radio buttons so only one behavior can be checked at a time.
        /// </summary>
        private const string RADIO_BUTTON_GROUP_NAME = "scSearchboxBehaviorRadioButtons";

        private const string SEARCH_AS_YOU_TYPE_PROPERTIES_CONTAINER_ID = "scSearchAsYouTypePropertiesContainerId";
        private const string SEARCH_AS_YOU_TYPE_RADIO_BUTTON_ID = "scSearchAsYouTypeRadioButtonId";

        /// <summary>
        /// One logger for the class, keyed on its declaring type.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly ILicenseManager m_LicenseManager;
        private readonly ISitecoreEventsUtilities m_SitecoreEventsUtilities;
        private readonly IStateSerializer m_StateSerializer;


        /// <summary>
        /// Parameterless entry point used by the page framework; it resolves the three services
        /// from the static service fetcher and delegates to the injecting constructor.
        /// </summary>
        public SearchboxBehaviorPicker() : this(
            StaticControlsServiceFetcher.GetService<ILicenseManager>(),
            StaticControlsServiceFetcher.GetService<ISitecoreEventsUtilities>(),
            StaticControlsServiceFetcher.GetService<IStateSerializer>()
        )
        {
        }

        /// <summary>
        /// Injection point; every dependency is required, and a null one fails the precondition
        /// before any field is assigned.
        /// </summary>
        internal SearchboxBehaviorPicker(ILicenseManager p_LicenseManager,
                                         ISitecoreEventsUtilities p_SitecoreEventsUtilities,
                                         IStateSerializer p_StateSerializer)
        {
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Precondition.NotNull(p_SitecoreEventsUtilities, () => p_SitecoreEventsUtilities);
            Precondition.NotNull(p_StateSerializer, () => p_StateSerializer);

            m_SitecoreEventsUtilities = p_SitecoreEventsUtilities;
            m_LicenseManager = p_LicenseManager;
            m_StateSerializer = p_StateSerializer;
        }

        /// <summary>
        /// Runs for every Sheer message routed to this control; messages without an event source
        /// are ignored and leave Value untouched.
        /// </summary>
        public override void HandleMessage(Sitecore.Web.UI.Sheer.Message p_Message)
        {
            Precondition.NotNull(p_Message, () => p_Message);
            s_Logger.TraceEntering("HandleMessage");

            string sourceId = m_SitecoreEventsUtilities.GetEventSource(p_Message);
            
            if (!string.IsNullOrEmpty(sourceId))
            {
                // The state is rebuilt from the live controls before anything else, so the
                // editability decisions below use the radio selection the user just made.
                SearchBoxBehaviorState currentState = GetCurrentState();

                // Only a radio button change alters which panels are editable; checkbox and input
                // changes skip straight to re-serialization.
                if (IsRadioButtonId(sourceId))
                {
                    // Each panel is null-checked because the controls may not be findable on this
                    // request, and the setters would then have nothing to toggle.
                    if (GetSearchAsYouTypePropertiesContainer() != null)
                    {
                        SetSearchAsYouTypeSubControlsEditability(currentState.IsCurrentState(SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled));
                    }

                    if (GetOmniboxPropertiesContainer() != null)
                    {
                        SetOmniboxSubControlsEditability(currentState.IsCurrentState(SearchBoxBehaviorState.Behavior.OmniboxEnabled));
                    }
                }

                // Every non-empty source re-serializes Value, so any edit in the picker, not just
                // a radio change, persists the current form contents.
                Value = m_StateSerializer.SerializeToXmlString(currentState);
            }

            s_Logger.TraceExiting("HandleMessage");
        }

        /// <summary>
        /// Sub-controls are created only when the request is not a Sheer event; on event requests
        /// the control tree is not rebuilt here, which is why every lookup helper can return null.
        /// </summary>
        protected override void OnInit(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnInit");
            base.OnInit(p_Args);

            if (!Sitecore.Context.ClientPage.IsEvent)
            {
                CreateSubControls();
            }
            
            s_Logger.TraceExiting("OnInit");
        }
        
        /// <summary>
        /// Initial build: deserialize the stored state, add the outer container, then create radio
        /// buttons before property panels, because the panels are attached inside the radio
        /// buttons.
        /// </summary>
        private void CreateSubControls()
        {
            s_Logger.TraceEntering("CreateSubControls");
            SearchBoxBehaviorState currentState = GetCurrentControlValue();
            PageEditorPanel globalContainer = new PageEditorPanel { ID = GetID(GLOBAL_SEARCH_BOX_BEHAVIOR_CONTAINER_ID) };
            Controls.Add(globalContainer);
            
            CreateRadioButtons(globalContainer, currentState);
            CreatePropertyPanels(currentState);
            s_Logger.TraceExiting("CreateSubControls");
        }

        /// <summary>
        /// Each properties panel is added as a child of its radio button, so this throws if
        /// CreateRadioButtons has not already put those buttons in the tree.
        /// </summary>
        private void CreatePropertyPanels(SearchBoxBehaviorState p_State)
        {
            PageEditorPanel propertiesPanel = new PageEditorPanel { ID = GetID(OMNIBOX_PROPERTIES_CONTAINER_ID) };
            GetOmniboxRadioButton().Controls.Add(propertiesPanel);
            CreateOmniboxPropertiesControl(propertiesPanel, p_State);

            PageEditorPanel analyticsPanel = new PageEditorPanel { ID = GetID(SEARCH_AS_YOU_TYPE_PROPERTIES_CONTAINER_ID) };
            GetSearchAsYouTypeRadioButton().Controls.Add(analyticsPanel);
            CreateSearchAsYouTypePropertiesControl(analyticsPanel, p_State);
        }

        /// <summary>
        /// Creates the three mutually exclusive options, checking whichever matches the stored
        /// behavior; the labels go through the Labels lookup.
        /// </summary>
        private void CreateRadioButtons(Control p_GlobalContainer, SearchBoxBehaviorState p_State)
        {
            PageEditorPanel omniboxPanel = ControlBuilder.CreateAldevelRadioButton(p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.OmniboxEnabled),
                                 Labels["Query suggestions"] + " " + Labels["(not available on mobile layouts)"],
                                 Labels["Enables the Omnibox component to show query suggestions below the search box while the user types a query."],
                                 GetID(OMNIBOX_RADIO_BUTTON_ID),
                                 RADIO_BUTTON_GROUP_NAME,
                                 OMNIBOX_RADIO_BUTTON_ID);
            p_GlobalContainer.Controls.Add(omniboxPanel);

            PageEditorPanel searchAsYouTypePanel = ControlBuilder.CreateAldevelRadioButton(p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled),
                                 Labels["Search as you type"],
                                 Labels["Updates search results while users type a query."],
                                 GetID(SEARCH_AS_YOU_TYPE_RADIO_BUTTON_ID),
                                 RADIO_BUTTON_GROUP_NAME,
                                 SEARCH_AS_YOU_TYPE_RADIO_BUTTON_ID);
            p_GlobalContainer.Controls.Add(searchAsYouTypePanel);

            PageEditorPanel noAutoCompletionPanel = ControlBuilder.CreateAldevelRadioButton(p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.NoSuggestions),
                                 Labels["No search box suggestions"],
                                 Labels["Disables the above functionalities"],
                                 GetID(NO_SUGGESTIONS_RADIO_BUTTON_ID),
                                 RADIO_BUTTON_GROUP_NAME,
                                 NO_SUGGESTIONS_RADIO_BUTTON_ID);
            p_GlobalContainer.Controls.Add(noAutoCompletionPanel);
        }

        
        /// <summary>
        /// Fills the omnibox panel with the two add-on checkboxes and a timeout field, then asks
        /// the client to refresh the container.
        /// </summary>
        private void CreateOmniboxPropertiesControl(Control p_Container, SearchBoxBehaviorState p_State)
        {
            p_Container.SetPadding(PROPERTY_PANELS_PADDING);

            AddOmniboxCheckboxes(p_Container, p_State);
            // Editability is applied here from the stored behavior, so a picker saved with another
            // behavior renders its omnibox options disabled.
            SetOmniboxSubControlsEditability(p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.OmniboxEnabled));

            // The stored timeout is shown as text; GetCurrentState parses it back and rejects
            // non-numeric or negative input.
            Sitecore.Web.UI.HtmlControls.Panel omniboxTimeoutPanel = CreateNumericalInputField(p_State.OmniboxTimeout.ToString(),
                                                                                         Labels["Omnibox timeout (ms)"],
                                                                                         Labels["Specifies the delay (in milliseconds) before the omnibox cancels any deferred request that was pushed when providing suggestions for the omnibox."],
                                                                                         false);
            p_Container.Controls.Add(omniboxTimeoutPanel);
            SheerResponse.Refresh(GetOmniboxPropertiesContainer());
        }

        /// <summary>
        /// The ML checkbox is created first, then the top query checkbox, which fixes their display
        /// order.
        /// </summary>
        private void AddOmniboxCheckboxes(Control p_Container, SearchBoxBehaviorState p_State)
        {
            CreateEnableMLQuerySuggestAddonControl(p_Container, p_State);
            CreateEnableTopQueryAddonControl(p_Container, p_State);
        }

        /// <summary>
        /// Enables or disables every omnibox sub-control together; each lookup may return null and
        /// is then skipped.
        /// </summary>
        private void SetOmniboxSubControlsEditability(bool p_IsEditable)
        {
            Number omniboxTimeoutInputControl = GetOmniboxTimeoutInputControl();

            if (omniboxTimeoutInputControl != null)
            {
                omniboxTimeoutInputControl.Disabled = !p_IsEditable;
            }
            
            Checkbox omniboxAnalyticsCheckbox = GetCheckboxControl(OMNIBOX_ENABLE_TOP_QUERY_ADDON_CONTROL_ID);
            
            if (omniboxAnalyticsCheckbox != null)
            {
                omniboxAnalyticsCheckbox.Disabled = !p_IsEditable;
            }
            
            Checkbox omniboxConceptsCheckbox = GetEnableMLQuerySuggestAddonControl();

            if (omniboxConceptsCheckbox != null)
            {
                // The ML checkbox stays disabled without the AdvancedQuerySuggest license feature,
                // even when the omnibox behavior is selected.
                omniboxConceptsCheckbox.Disabled = !p_IsEditable || !m_LicenseManager.IsFeatureEnabled(LicenseFeature.AdvancedQuerySuggest);
            }
        }

        /// <summary>
        /// Only the delay field belongs to search as you type, so it is the single control toggled
        /// here.
        /// </summary>
        private void SetSearchAsYouTypeSubControlsEditability(bool p_IsEditable)
        {
            Number searchAsYouTypeDelayInputControl = GetSearchAsYouTypeDelayInputControl();
            
            if (searchAsYouTypeDelayInputControl != null)
            {
                searchAsYouTypeDelayInputControl.Disabled = !p_IsEditable;
            }
        }

        private void CreateEnableTopQueryAddonControl(Control p_Container, SearchBoxBehaviorState p_State)
        {
            CreateCheckboxControl(p_Container,
                                  p_State.OmniboxEnableTopQueryAddon,
                                  Labels["Analytics Top Query Suggestions"],
                                  Labels["Specifies whether the omnibox suggests top queries logged by the Aldevel Usage Analytics."],
                                  OMNIBOX_ENABLE_TOP_QUERY_ADDON_CONTROL_ID);
        }

        /// <summary>
        /// After creating the ML checkbox, an unlicensed installation forces it unchecked and
        /// disabled, so a stored true value is cleared on display and not saved back.
        /// </summary>
        private void CreateEnableMLQuerySuggestAddonControl(Control p_Container, SearchBoxBehaviorState p_State)
        {
            CreateCheckboxControl(p_Container, 
                                  p_State.OmniboxEnableMLQuerySuggestAddon,
                                  Labels["Aldevel ML Advanced Query Suggestions (Cloud Only)"],
                                  Labels["Specifies whether the omnibox suggests Aldevel ML-powered queries from the Query Suggestion model on the query pipeline used by the search interface."],
                                  OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_CONTROL_ID);

            if (!m_LicenseManager.IsFeatureEnabled(LicenseFeature.AdvancedQuerySuggest))
            {
                Checkbox advancedCheckbox = GetEnableMLQuerySuggestAddonControl();
                advancedCheckbox.Checked = false;
                advancedCheckbox.Disabled = true;
            }
        }

        /// <summary>
        /// Thin wrapper that builds the checkbox panel and attaches it to the container; the panel
        /// is returned, though callers here ignore it.
        /// </summary>
        private Sitecore.Web.UI.HtmlControls.Panel CreateCheckboxControl(Control p_Container, bool p_Checked, string p_Header, string p_Tooltip, string p_Id, bool p_Disabled = false)
        {
            Sitecore.Web.UI.HtmlControls.Panel checkboxPanel = ControlBuilder.CreateAldevelCheckbox(p_Checked, p_Header, p_Tooltip, p_Id, p_Disabled);
            p_Container.Controls.Add(checkboxPanel);
            return checkboxPanel;
        }

        /// <summary>
        /// Mirrors the omnibox panel setup with a single delay field; editability is applied after
        /// the field is added so the lookup can find it.
        /// </summary>
        private void CreateSearchAsYouTypePropertiesControl(Control p_Container, SearchBoxBehaviorState p_State)
        {
            p_Container.SetPadding(PROPERTY_PANELS_PADDING);
            // This label text is also the key GetSearchAsYouTypeDelayInputControl uses to find the
            // field, so the two must stay identical.
            string searchAsYouTypeDelayHeaderLabel = Labels["Search as you type delay (ms)"];

            Sitecore.Web.UI.HtmlControls.Panel searchAsYouTypePanel = CreateNumericalInputField(p_State.SearchBoxSuggestionsDelay.ToString(),
                                                                                         searchAsYouTypeDelayHeaderLabel,
                                                                                         Labels["Specifies the delay in milliseconds before a new query is triggered when the user modifies its query inside the query box."],
                                                                                         false);
            p_Container.Controls.Add(searchAsYouTypePanel);
            SetSearchAsYouTypeSubControlsEditability(p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled));

            SheerResponse.Refresh(GetSearchAsYouTypePropertiesContainer());
        }

        /// <summary>
        /// Reads the selection back from the radio buttons, defaulting to NoSuggestions.
        /// </summary>
        private SearchBoxBehaviorState.Behavior GetCurrentRadioButtonState()
        {
            SearchBoxBehaviorState.Behavior state = SearchBoxBehaviorState.Behavior.NoSuggestions;

            // Omnibox is checked first and wins; search as you type is consulted only if the
            // omnibox button is absent or unchecked.
            if(GetOmniboxRadioButton() != null && GetOmniboxRadioButton().Checked)
            {
                state = SearchBoxBehaviorState.Behavior.OmniboxEnabled;
            }

            // If neither button is found or checked, the result stays NoSuggestions, whatever the
            // no-suggestions button shows.
            if(state == SearchBoxBehaviorState.Behavior.NoSuggestions)
            {
                if(GetSearchAsYouTypeRadioButton() != null && GetSearchAsYouTypeRadioButton().Checked)
                {
                    state = SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled;
                }
            }

            return state;
        }

        /// <summary>
        /// Starts from the last stored delays so an empty or invalid field keeps its previous
        /// value, then overlays the live radio, delay and checkbox values.
        /// </summary>
        private SearchBoxBehaviorState GetCurrentState()
        {
            SearchBoxBehaviorState currentControlValue = GetCurrentControlValue();
            SearchBoxBehaviorState newState = new SearchBoxBehaviorState
                                              {
                                                  CurrentBehavior = GetCurrentRadioButtonState(),
                                                  SearchBoxSuggestionsDelay = currentControlValue.SearchBoxSuggestionsDelay,
                                                  OmniboxTimeout = currentControlValue.OmniboxTimeout
                                              };
            int validDelay;

            // Example: stored delay 200 and the field holds "-5"; TryGetDelay fails, resets the
            // field to "200", and the state keeps 200.
            if (TryGetDelay(GetSearchAsYouTypeDelayInputControl(), newState.SearchBoxSuggestionsDelay, out validDelay))
            {
                newState.SearchBoxSuggestionsDelay = validDelay;
            }

            if (TryGetDelay(GetOmniboxTimeoutInputControl(), newState.OmniboxTimeout, out validDelay))
            {
                newState.OmniboxTimeout = validDelay;
            }

            // Checkbox flags are only copied when their controls are found; otherwise they keep
            // the defaults of a new SearchBoxBehaviorState, not the stored values.
            GetCurrentCheckboxState(newState);

            return newState;
        }

        /// <summary>
        /// Returns true only when a control exists and holds a valid delay; a missing control
        /// returns false with 0 in the out value, which callers ignore.
        /// </summary>
        private bool TryGetDelay(Number p_DelayInputControl, int p_DefaultValue, out int p_NewDelay)
        {
            bool delayFromInputControl = false;
            p_NewDelay = 0;

            if (p_DelayInputControl != null)
            {
                delayFromInputControl = TryGetDelayFromInputControl(p_DelayInputControl, out p_NewDelay);

                // An invalid entry is overwritten on screen with the fallback so the field and the
                // saved state agree.
                if(!delayFromInputControl)
                {
                    ResetDelayInputControl(p_DelayInputControl, p_DefaultValue);
                }
            }

            return delayFromInputControl;
        }

        /// <summary>
        /// Accepts any non-negative integer, so "0" is valid while "abc", "1.5" and "-1" are
        /// rejected.
        /// </summary>
        private bool TryGetDelayFromInputControl(Number p_DelayInputControl, out int p_NewDelay)
        {
            return int.TryParse(p_DelayInputControl.Value, out p_NewDelay) && p_NewDelay >= 0;
        }

        /// <summary>
        /// Refresh pushes the corrected text back to the client, since changing Value alone only
        /// updates the server-side control.
        /// </summary>
        private void ResetDelayInputControl(Number p_DelayInputControl, int p_Delay)
        {
            p_DelayInputControl.Value = p_Delay.ToString();
            SheerResponse.Refresh(p_DelayInputControl);
        }

        /// <summary>
        /// Writes the checkbox values into the given state rather than returning a new one.
        /// </summary>
        private void GetCurrentCheckboxState(SearchBoxBehaviorState p_State)
        {
            Checkbox checkbox = GetCheckboxControl(OMNIBOX_ENABLE_TOP_QUERY_ADDON_CONTROL_ID);

            if(checkbox != null)
            {
                p_State.OmniboxEnableTopQueryAddon = checkbox.Checked;
            }

            checkbox = GetEnableMLQuerySuggestAddonControl();

            if (checkbox != null)
            {
                p_State.OmniboxEnableMLQuerySuggestAddon = checkbox.Checked;
            }
        }

        private Checkbox GetEnableMLQuerySuggestAddonControl()
        {
            return GetCheckboxControl(OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_CONTROL_ID);
        }

        /// <summary>
        /// Found by its header label, so this lookup depends on the same Labels entry used when the
        /// field was created.
        /// </summary>
        private Number GetSearchAsYouTypeDelayInputControl()
        {
            return GetCompositeControlNumericalInput(Labels["Search as you type delay (ms)"]);
        }

        /// <summary>
        /// Like the delay lookup, this keys on the exact timeout header label text.
        /// </summary>
        private Number GetOmniboxTimeoutInputControl()
        {
            return GetCompositeControlNumericalInput(Labels["Omnibox timeout (ms)"]);
        }
        
        /// <summary>
        /// Any deserialization error is logged and replaced by a default state, and a null result
        /// is treated the same way, so callers always get a non-null state.
        /// </summary>
        private SearchBoxBehaviorState GetCurrentControlValue()
        {
            try
            {
                return m_StateSerializer.DeserializeFromXmlString<SearchBoxBehaviorState>(Value) ?? new SearchBoxBehaviorState();
            }
            catch (Exception e)
            {
                s_Logger.Error("State of the Query Box Behavior picker is invalid. It will use the default state instead.", e);
                return new SearchBoxBehaviorState();
            }
        }

        /// <summary>
        /// A missing radio button is compared against an empty string; since HandleMessage only
        /// calls this with a non-empty source, a missing button never matches.
        /// </summary>
        private bool IsRadioButtonId(string p_Source)
        {
            return string.Equals(p_Source, GetOmniboxRadioButton() != null ? GetOmniboxRadioButton().ID : string.Empty)
                   || string.Equals(p_Source, GetSearchAsYouTypeRadioButton() != null ? GetSearchAsYouTypeRadioButton().ID : string.Empty)
                   || string.Equals(p_Source, GetNoSuggestionsRadioButton() != null ? GetNoSuggestionsRadioButton().ID : string.Empty);
        }

        /// <summary>
        /// Unlike the getters below, the ID is passed to FindControl as given, without GetID.
        /// </summary>
        private Checkbox GetCheckboxControl(string p_Id)
        {
            return FindControl(p_Id) as Checkbox;
        }

        /// <summary>
        /// This and the following getters return null when the control is absent or of another
        /// type, which is why every caller checks the result.
        /// </summary>
        private Radiobutton GetNoSuggestionsRadioButton()
        {
            return FindControl(GetID(NO_SUGGESTIONS_RADIO_BUTTON_ID)) as Radiobutton;
        }

        private Radiobutton GetOmniboxRadioButton()
        {
            return FindControl(GetID(OMNIBOX_RADIO_BUTTON_ID)) as Radiobutton;
        }

        private PageEditorPanel GetOmniboxPropertiesContainer()
        {
            return FindControl(GetID(OMNIBOX_PROPERTIES_CONTAINER_ID)) as PageEditorPanel;
        }

        private PageEditorPanel GetSearchAsYouTypePropertiesContainer()
        {
            return FindControl(GetID(SEARCH_AS_YOU_TYPE_PROPERTIES_CONTAINER_ID)) as PageEditorPanel;
        }

        private Radiobutton GetSearchAsYouTypeRadioButton()
        {
            return FindControl(GetID(SEARCH_AS_YOU_TYPE_RADIO_BUTTON_ID)) as Radiobutton;
        }
    }
}
