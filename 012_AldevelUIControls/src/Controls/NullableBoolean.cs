/*
 * Renders a three-state boolean editor as two Sitecore checkboxes, "Enabled" and "Use Default",
 * and stores the choice in Value as "1", "" or "default". On a request that is not a client event,
 * OnLoad builds the checkboxes inside a Border and seeds them from Value through
 * RestoreControlState. Change events then arrive in HandleMessage, which reads both checkboxes
 * back, toggles the disabled attribute on the Enabled box and writes the new encoded value. Both
 * paths find the checkboxes through the IDs that GetCheckboxId derives.
 */
using System;
using System.Reflection;
using System.Web;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Core.Helpers;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Controls
{
    public class NullableBoolean : AldevelControl
    {
        /// <summary>
        /// Encodings kept in Value for enabled, disabled and inherit; RestoreControlState treats
        /// any other string, including "default", as the inherit state.
        /// </summary>
        private const string ENABLED_VALUE = "1";
        private const string DISABLED_VALUE = "";
        private const string INHERIT_VALUE = "default";

        private const string ENABLED_CHECKBOX_ID = "enabled";
        private const string USE_DEFAULT_CHECKBOX_ID = "default";
        private const string CONTAINER_ID = "nullablecheckboxcontainer";
        private const string CHECKBOX_ID_SUFFIX = "_nullableCheckbox";

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly ISitecoreEventsUtilities m_SitecoreEventsUtilities;

        /// <summary>
        /// Kept in view state; the Value setter sets it to true on the first real change, and this
        /// class never clears it.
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
                // Only a real change marks the control and, during a client event, the page as
                // modified; the new value is stored either way.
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

        public NullableBoolean()
        {
            Activation = true;
            m_SitecoreContext = new SitecoreContextWrapper();
            m_SitecoreEventsUtilities = new SitecoreEventsUtilities();
        }

        /// <summary>
        /// Reacts to any change event with a non-empty source. Ticking Use Default clears Enabled,
        /// disables it and sets Value to "default"; unticking it while Enabled is checked sets
        /// Value to "1", otherwise "".
        /// </summary>
        public override void HandleMessage(Message p_Message)
        {
            if (m_SitecoreEventsUtilities.IsChangeEvent(p_Message) && !string.IsNullOrEmpty(m_SitecoreEventsUtilities.GetEventSource(p_Message)))
            {
                Checkbox enableCheckbox = FindCheckboxWithId(ENABLED_CHECKBOX_ID);
                Checkbox useDefaultCheckbox = FindCheckboxWithId(USE_DEFAULT_CHECKBOX_ID);

                string newValue = INHERIT_VALUE;

                if (useDefaultCheckbox.Checked)
                {
                    enableCheckbox.Checked = false;
                }
                else
                {
                    newValue = enableCheckbox.Checked ? ENABLED_VALUE : DISABLED_VALUE;
                }
                SheerResponse.SetAttribute(GetCheckboxId(ENABLED_CHECKBOX_ID), "disabled", useDefaultCheckbox.Checked ? "disabled" : "");
                Value = newValue;
            }
        }

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            // The checkboxes are only built on requests that are not client events, so a change
            // event does not add a second set.
            if (!m_SitecoreContext.ClientPage.IsEvent)
            {
                CreateSubControls();
            }
            base.OnLoad(p_Args);
            s_Logger.TraceExiting("OnLoad");
        }

        private void CreateSubControls()
        {
            s_Logger.TraceEntering("CreateSubControls");
            Border borderControl = new Border {ID = GetID(CONTAINER_ID)};
            Controls.Add(borderControl);

            // Value "1" gives true, so Enabled is checked and usable and Use Default is clear;
            // "default" gives null, so Use Default is checked and Enabled is clear and disabled;
            // "" gives false, so both are clear and usable.
            bool? restoredState = RestoreControlState();
            borderControl.Controls.Add(CreateCheckbox(GetCheckboxId(ENABLED_CHECKBOX_ID), "Enabled", restoredState != null && (bool)restoredState, restoredState != null));
            borderControl.Controls.Add(new Space("5px", "1px"));
            // Use Default is always created enabled, so the user can always leave the inherit
            // state.
            borderControl.Controls.Add(CreateCheckbox(GetCheckboxId(USE_DEFAULT_CHECKBOX_ID), "Use Default", restoredState == null, true));
            s_Logger.TraceExiting("CreateSubControls");
        }

        private Control CreateCheckbox(string p_Id, string p_Label, bool p_State, bool p_Enabled)
        {
            var checkbox = new Checkbox { ID = p_Id, Header = p_Label, Checked = p_State, Change = "event:change" };
            if (!p_Enabled)
            {
                checkbox.Attributes["disabled"] = "disabled";
            }
            return checkbox;
        }

        /// <summary>
        /// For "enabled" this returns GetID("enabled") followed by "_nullableCheckbox";
        /// HandleMessage finds the checkboxes through this same ID.
        /// </summary>
        private string GetCheckboxId(string p_CheckboxId)
        {
            return GetID(p_CheckboxId) + CHECKBOX_ID_SUFFIX;
        }

        private Checkbox FindCheckboxWithId(string p_CheckboxId)
        {
            return FindControl(GetCheckboxId(p_CheckboxId)) as Checkbox;
        }

        /// <summary>
        /// Returns true for "1", false for "" and null for anything else, which the caller shows as
        /// Use Default; an exception while reading Value is logged and also yields null.
        /// </summary>
        private bool? RestoreControlState()
        {
            bool? restoredCheckboxState = null;
            try
            {
                string stateRepresentation = Value;
                if (stateRepresentation == ENABLED_VALUE)
                {
                    restoredCheckboxState = true;
                }
                else if (stateRepresentation == DISABLED_VALUE)
                {
                    restoredCheckboxState = false;
                }
            }
            catch (Exception exception)
            {
                s_Logger.Error("State of the Nullable Checkbox is invalid. It will use the default state instead.", exception);
            }

            return restoredCheckboxState;
        }
    }
}
