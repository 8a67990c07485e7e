/*
 * A Sitecore field control for choosing one of three search box behaviours with grouped radio
 * buttons: query suggestions, search as you type, or none. The first two each have a property
 * panel nested inside their radio button. The whole choice, with its delays and checkbox, is kept
 * as an XML string in Value. On a non-event request OnInit builds the controls from the stored
 * state. On each Sheer message HandleMessage reads the state back from the controls, enables or
 * disables the property inputs when a radio button was the source, and writes the XML back into
 * Value. The getters find controls again with FindControl, so the ID constants must match those
 * used when the controls were created.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.State;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using System;
using System.Linq;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchboxBehaviorPicker : AldevelControl
    {
        /// <summary>
        /// One logger for the class, named after its declaring type.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private const string NO_SUGGESTIONS_RADIO_BUTTON_ID = "scNoSuggestionsRadioButtonId";
        private const string GLOBAL_SEARCH_BOX_BEHAVIOR_CONTAINER_ID = "scGlobalQueryBoxBehaviorContainer";
        private const string OMNIBOX_RADIO_BUTTON_ID = "scOmniboxRadioButtonId";
        private const string OMNIBOX_PROPERTIES_CONTAINER_ID = "scOmniboxPropertiesContainerId";
        private const string OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_CONTROL_ID = "scEnableMLQuerySuggestAddonId";
        private const string PROPERTY_PANELS_PADDING = "4px 0 0 20px";
        private const string RADIO_BUTTON_GROUP_NAME = "scSearchboxBehaviorRadioButtons";
        private const string SEARCH_AS_YOU_TYPE_PROPERTIES_CONTAINER_ID = "scSearchAsYouTypePropertiesContainerId";
        private const string SEARCH_AS_YOU_TYPE_RADIO_BUTTON_ID = "scSearchAsYouTypeRadioButtonId";

        /// <summary>
        /// Decides whether the ML query suggestion checkbox can be used at all.
        /// </summary>
        private readonly ILicenseManager m_LicenseManager;

        /// <summary>
        /// The public constructor uses the shared license manager; the internal one lets another
        /// manager be passed in.
        /// </summary>
        public SearchboxBehaviorPicker() : this(LicenseManagerSingleton.LicenseManager) { }

        internal SearchboxBehaviorPicker(ILicenseManager p_LicenseManager)
        {
            m_LicenseManager = p_LicenseManager;
        }

        #region Overrides

        /// <summary>
        /// Messages with no event source are ignored and leave Value as it is. Any message that has
        /// a source rewrites Value, including edits to the number fields and the checkbox.
        /// </summary>
        public override void HandleMessage(Message p_Message)
        {
            Precondition.NotNull(p_Message, () => () => p_Message);
            s_Logger.TraceEntering("HandleMessage");
            var sourceId = SitecoreUtilities.GetEventSource(p_Message);

            if (!string.IsNullOrEmpty(sourceId))
            {
                var currentState = GetCurrentState();

                // Only a radio button click changes which property inputs can be edited. The null
                // checks skip a panel that is not in the control tree.
                if (IsRadioButtonId(sourceId))
                {
                    if (GetSearchAsYouTypePropertiesContainer() != null)
                    {
                        SetSearchAsYouTypeSubControlsEditability(currentState.IsCurrentState(SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled));
                    }
                    if (GetOmniboxPropertiesContainer() != null)
                    {
                        SetOmniboxSubControlsEditability(currentState.IsCurrentState(SearchBoxBehaviorState.Behavior.OmniboxEnabled));
                    }
                }

                Value = StateSerializer.SerializeToXmlString(currentState);
            }

            s_Logger.TraceExiting("HandleMessage");
        }

        #endregion

        #region Init

        protected override void OnInit(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnInit");
            base.OnInit(p_Args);

            // The controls are built only on a normal request. During Sheer events the getters
            // look them up and allow for them being missing.
            if (!Sitecore.Context.ClientPage.IsEvent)
            {
                CreateSubControls();
            }

            s_Logger.TraceExiting("OnInit");
        }

        private void CreateSubControls()
        {
            s_Logger.TraceEntering("CreateSubControls");

            // Falls back to a default state if Value is empty or cannot be read.
            var initialState = GetCurrentControlValue();
            var globalContainer = new PageEditorPanel { ID = GetID(GLOBAL_SEARCH_BOX_BEHAVIOR_CONTAINER_ID) };
            Controls.Add(globalContainer);
            CreateRadioButtons(globalContainer, initialState);

            // Must come after the radio buttons, because the panels are added inside the radio
            // button controls found by FindControl. If it ran earlier, the lookup would return
            // null and the Add call would fail.
            CreatePropertyPanels(initialState);

            s_Logger.TraceExiting("CreateSubControls");
        }

        private void CreatePropertyPanels(SearchBoxBehaviorState p_State)
        {
            var omniboxPropertiesContainer = new PageEditorPanel { ID = GetID(OMNIBOX_PROPERTIES_CONTAINER_ID) };
            GetOmniboxRadioButton().Controls.Add(omniboxPropertiesContainer);
            CreateOmniboxPropertiesControl(omniboxPropertiesContainer, p_State);

            var searchAsYouTypePropertiesContainer = new PageEditorPanel { ID = GetID(SEARCH_AS_YOU_TYPE_PROPERTIES_CONTAINER_ID) };
            GetSearchAsYouTypeRadioButton().Controls.Add(searchAsYouTypePropertiesContainer);
            CreateSearchAsYouTypePropertiesControl(searchAsYouTypePropertiesContainer, p_State);
        }

        private void CreateRadioButtons(Control p_GlobalContainer, SearchBoxBehaviorState p_State)
        {
            // All three buttons share one group name, so only one can be checked; a button starts
            // checked when the stored behaviour is its own.
            var omniboxEnabledRadioButton = ControlBuilder.CreateAldevelRadioButton(
                p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.OmniboxEnabled),
                Labels["Query suggestions"] + " " + Labels["(not available on mobile layouts)"],
                Labels["Enables the Omnibox component to show query suggestions below the search box while the user types a query."],
                GetID(OMNIBOX_RADIO_BUTTON_ID),
                RADIO_BUTTON_GROUP_NAME,
                OMNIBOX_RADIO_BUTTON_ID);
            p_GlobalContainer.Controls.Add(omniboxEnabledRadioButton);

            var searchAsYouTypeCondition = p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled);
            var searchAsYouTypeRadioButton = ControlBuilder.CreateAldevelRadioButton(
                searchAsYouTypeCondition,
                Labels["Search as you type"],
                Labels["Updates search results while users type a query."],
                GetID(SEARCH_AS_YOU_TYPE_RADIO_BUTTON_ID),
                RADIO_BUTTON_GROUP_NAME,
                SEARCH_AS_YOU_TYPE_RADIO_BUTTON_ID);
            p_GlobalContainer.Controls.Add(searchAsYouTypeRadioButton);

            var noSuggestionsRadioButton = ControlBuilder.CreateAldevelRadioButton(
                p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.NoSuggestions),
                Labels["No search box suggestions"],
                Labels["Disables the above functionalities"],
                GetID(NO_SUGGESTIONS_RADIO_BUTTON_ID),
                RADIO_BUTTON_GROUP_NAME,
                NO_SUGGESTIONS_RADIO_BUTTON_ID);
            p_GlobalContainer.Controls.Add(noSuggestionsRadioButton);
        }

        private void CreateOmniboxPropertiesControl(Control p_Container, SearchBoxBehaviorState p_State)
        {
            p_Container.SetPadding(PROPERTY_PANELS_PADDING);
            AddOmniboxCheckboxes(p_Container, p_State);
            // Inputs start disabled unless query suggestions is the stored behaviour.
            SetOmniboxSubControlsEditability(p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.OmniboxEnabled));
            // The timeout field starts out showing the stored OmniboxTimeout as text.
            var pushJavascriptTimeout = CreateNumericalInputField(p_State.OmniboxTimeout.ToString(), Labels["Omnibox timeout (ms)"], Labels["Specifies the delay (in milliseconds) before the omnibox cancels any deferred request that was pushed when providing suggestions for the omnibox."], false);
            p_Container.Controls.Add(pushJavascriptTimeout);
            // Asks Sheer to redraw the panel on the client so the new children appear.
            SheerResponse.Refresh(GetOmniboxPropertiesContainer());
        }

        private void AddOmniboxCheckboxes(Control p_Container, SearchBoxBehaviorState p_State)
        {
            CreateEnableMLQuerySuggestAddonControl(p_Container, p_State);
        }

        /// <summary>
        /// The ML checkbox also needs the QuerySuggest license. For example, with query suggestions
        /// selected but no license, the timeout input is enabled and the checkbox stays disabled.
        /// </summary>
        private void SetOmniboxSubControlsEditability(bool p_IsEditable)
        {
            var omniboxTimeoutControl = GetOmniboxTimeoutInputControl();
            if (omniboxTimeoutControl != null)
            {
                omniboxTimeoutControl.Disabled = !p_IsEditable;
            }

            var controlMLQuerySuggest = GetEnableMLQuerySuggestAddonControl();
            if (controlMLQuerySuggest != null)
            {
                controlMLQuerySuggest.Disabled = !p_IsEditable || !m_LicenseManager.IsFeatureEnabled(LicenseFeature.QuerySuggest);
            }
        }

        private void SetSearchAsYouTypeSubControlsEditability(bool p_IsEditable)
        {
            var searchAsYouTypeDelayControl = GetSearchAsYouTypeDelayInputControl();
            if (searchAsYouTypeDelayControl != null)
            {
                searchAsYouTypeDelayControl.Disabled = !p_IsEditable;
            }
        }

        private void CreateEnableMLQuerySuggestAddonControl(Control p_Container, SearchBoxBehaviorState p_State)
        {
            CreateCheckboxControl(p_Container, p_State.OmniboxEnableMLQuerySuggestAddon, Labels["Aldevel ML Advanced Query Suggestions (Cloud Only)"],
                Labels["Specifies whether the omnibox suggests Aldevel ML-powered queries from the Query Suggestion model on the query pipeline used by the search interface."],
                OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_CONTROL_ID);

            // Without the license, the checkbox is forced unchecked and disabled whatever the
            // stored state says. The next message then reads false from it, so Value drops the
            // stored flag.
            if (!m_LicenseManager.IsFeatureEnabled(LicenseFeature.QuerySuggest))
            {
                var control = GetEnableMLQuerySuggestAddonControl();
                control.Checked = false;
                control.Disabled = true;
            }
        }

        /// <summary>
        /// The checkbox gets p_Id as given, not passed through GetID, which matches how
        /// GetCheckboxControl finds it later.
        /// </summary>
        private Panel CreateCheckboxControl(Control p_Container, bool p_Checked, string p_Header, string p_Tooltip, string p_Id, bool p_Disabled = false)
        {
            var checkboxControl = ControlBuilder.CreateAldevelCheckbox(p_Checked, p_Header, p_Tooltip, p_Id, p_Disabled);
            p_Container.Controls.Add(checkboxControl);

            return checkboxControl;
        }

        private void CreateSearchAsYouTypePropertiesControl(Control p_Container, SearchBoxBehaviorState p_State)
        {
            p_Container.SetPadding(PROPERTY_PANELS_PADDING);
            var delayText = Labels["Search as you type delay (ms)"];
            var pushJavascriptDelay = CreateNumericalInputField(p_State.SearchBoxSuggestionsDelay.ToString(),
                                                                delayText,
                                                                Labels["Specifies the delay in milliseconds before a new query is triggered when the user modifies its query inside the query box."],
                                                                false);
            // The input is added before editability is set, so the lookup inside
            // SetSearchAsYouTypeSubControlsEditability can find it.
            p_Container.Controls.Add(pushJavascriptDelay);

            SetSearchAsYouTypeSubControlsEditability(p_State.IsCurrentState(SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled));

            SheerResponse.Refresh(GetSearchAsYouTypePropertiesContainer());
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Query suggestions wins over search as you type if both read as checked. If neither is
        /// checked, or neither button can be found, the result is NoSuggestions.
        /// </summary>
        private SearchBoxBehaviorState.Behavior GetCurrentRadioButtonState()
        {
            var radioState = SearchBoxBehaviorState.Behavior.NoSuggestions;

            var omniboxButton = GetOmniboxRadioButton();
            if (omniboxButton != null && omniboxButton.Checked)
            {
                radioState = SearchBoxBehaviorState.Behavior.OmniboxEnabled;
            }

            if (radioState == SearchBoxBehaviorState.Behavior.NoSuggestions)
            {
                var searchAsYouTypeRadio = GetSearchAsYouTypeRadioButton();
                if (searchAsYouTypeRadio != null && searchAsYouTypeRadio.Checked)
                {
                    radioState = SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled;
                }
            }

            return radioState;
        }

        /// <summary>
        /// The delays start from the values stored in Value and are replaced by what the inputs
        /// hold only when that text is valid.
        /// </summary>
        private SearchBoxBehaviorState GetCurrentState()
        {
            var currentValue = GetCurrentControlValue();

            SearchBoxBehaviorState currentState = new SearchBoxBehaviorState()
            {
                CurrentBehavior = GetCurrentRadioButtonState(),
                SearchBoxSuggestionsDelay = currentValue.SearchBoxSuggestionsDelay,
                OmniboxTimeout = currentValue.OmniboxTimeout
            };

            var delay = 0;
            if (TryGetDelay(GetSearchAsYouTypeDelayInputControl(), currentState.SearchBoxSuggestionsDelay, out delay))
            {
                currentState.SearchBoxSuggestionsDelay = delay;
            }

            if (TryGetDelay(GetOmniboxTimeoutInputControl(), currentState.OmniboxTimeout, out delay))
            {
                currentState.OmniboxTimeout = delay;
            }

            GetCurrentCheckboxState(currentState);
            
            return currentState;
        }

        /// <summary>
        /// A missing input returns false and leaves the stored value in place. Invalid text, such
        /// as "abc" or "-5", resets the input on the client to the stored value and also returns
        /// false.
        /// </summary>
        private bool TryGetDelay(Number p_DelayInputControl, int p_DefaultValue, out int p_NewDelay)
        {
            var success = false;
            p_NewDelay = 0;
            if (p_DelayInputControl != null)
            {
                success = TryGetDelayFromInputControl(p_DelayInputControl, out p_NewDelay);

                if (!success)
                {
                    ResetDelayInputControl(p_DelayInputControl, p_DefaultValue);
                }
            }

            return success;
        }

        private bool TryGetDelayFromInputControl(Number p_DelayInputControl, out int p_NewDelay)
        {
            // Zero counts as valid; negative numbers, non-integers and values too large for an int
            // are rejected.
            return int.TryParse(p_DelayInputControl.Value, out p_NewDelay) && p_NewDelay >= 0;
        }

        private void ResetDelayInputControl(Number p_DelayInputControl, int p_Delay)
        {
            p_DelayInputControl.Value = p_Delay.ToString();
            SheerResponse.Refresh(p_DelayInputControl);
        }

        /// <summary>
        /// If the checkbox cannot be found, the flag keeps whatever the newly built state has.
        /// </summary>
        private void GetCurrentCheckboxState(SearchBoxBehaviorState p_State)
        {
            var controlTimeout = GetEnableMLQuerySuggestAddonControl();
            if (controlTimeout != null)
            {
                p_State.OmniboxEnableMLQuerySuggestAddon = controlTimeout.Checked;
            }
        }

        private Checkbox GetEnableMLQuerySuggestAddonControl()
        {
            return GetCheckboxControl(OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_CONTROL_ID);
        }

        /// <summary>
        /// Found by its label text, so this must use the same label key as the one passed when the
        /// field was created in CreateSearchAsYouTypePropertiesControl.
        /// </summary>
        private Number GetSearchAsYouTypeDelayInputControl()
        {
            return GetCompositeControlNumericalInput(Labels["Search as you type delay (ms)"]);
        }

        /// <summary>
        /// Like the delay input, this is found by the same label text that
        /// CreateOmniboxPropertiesControl gave it.
        /// </summary>
        private Number GetOmniboxTimeoutInputControl()
        {
            return GetCompositeControlNumericalInput(Labels["Omnibox timeout (ms)"]);
        }

        /// <summary>
        /// A null result gives a default state. A parse exception is logged and also gives a
        /// default state, so a broken Value never stops the control from loading.
        /// </summary>
        private SearchBoxBehaviorState GetCurrentControlValue()
        {
            try
            {
                return StateSerializer.DeserializeFromXmlString<SearchBoxBehaviorState>(Value) ?? new SearchBoxBehaviorState();
            }
            catch (Exception e)
            {
                s_Logger.Error("State of the Query Box Behavior picker is invalid. It will use the default state instead.", e);
                return new SearchBoxBehaviorState();
            }
        }

        /// <summary>
        /// A missing button compares as "", which never matches because HandleMessage only calls
        /// this with a non-empty source ID.
        /// </summary>
        private bool IsRadioButtonId(string p_Source)
        {
            return p_Source == (GetOmniboxRadioButton()?.ID ?? "") || p_Source == (GetSearchAsYouTypeRadioButton()?.ID ?? "") || p_Source == (GetNoSuggestionsRadioButton()?.ID ?? "");
        }

        #endregion

        #region Getters

        private Checkbox GetCheckboxControl(string p_Id)
        {
            return FindControl(p_Id) as Checkbox;
        }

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

        #endregion
    }
}
