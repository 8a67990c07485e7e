/*
 * Builds the basic Sitecore panel shown for one profile: a full-width inline-block container
 * holding a checkbox that reflects whether the profile is selected, an optional themed icon, and
 * the profile name. Control IDs are formed from the profile ID plus fixed suffixes.
 * AutomaticBoostingProfilePanelControlFactory takes this panel as its base and appends boosting
 * inputs to it.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework.Items;
using Aldevel.UI.Controls;
using Aldevel.UI.State;
using Sitecore.Resources;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Helpers
{
    /// <summary>
    /// Factory class to create profiles panel with checkboxes and icons.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class ProfilePanelControlFactory : IProfilePanelControlFactory<SitecoreProfileState>
    {
        /// <summary>
        /// ID suffix to use to build the profile check-boxes
        /// </summary>
        public const string PROFILE_CHECKBOX_ID_SUFFIX = "scProfileCheckbox";

        /// <summary>
        /// Requires a non-empty profile ID and a non-null profile and state. The checkbox, icon and
        /// label are added in that order, which is the order they render in.
        /// </summary>
        public Panel CreateProfilePanel(string p_ProfileId, IItem p_Profile, SitecoreProfileState p_State)
        {
            Aldevel.Framework.CNL.Precondition.NotEmpty(p_ProfileId, () => p_ProfileId);
            Aldevel.Framework.CNL.Precondition.NotNull(p_Profile, () => p_Profile);
            Aldevel.Framework.CNL.Precondition.NotNull(p_State, () => p_State);

            // The name serves both as the visible label text and as part of the icon ID.
            string profileName = p_Profile.Name;

            // Adds profile container objects in the profile panel.
            Panel containerProfileControl = CreateProfileContainer();

            // Adds profile checkbox in the profile panel
            Checkbox profileCheckbox = CreateProfileCheckbox(p_ProfileId, p_State);
            // The checkbox comes first in the row and carries the profile's selection state.
            containerProfileControl.Controls.Add(profileCheckbox);

            // Adds profile icon in the profile panel;
            if (!string.IsNullOrEmpty(p_Profile.Appearance.Icon))
            {
                // The icon is added only when the profile's appearance has an icon. Its ID
                // combines the profile ID and the name; for example, ID "p1" and name "Sales" give
                // "p1Salesimage".
                Image profileIconControl = CreateProfileIconControl(p_ProfileId + profileName, p_Profile.Appearance.Icon);
                containerProfileControl.Controls.Add(profileIconControl);
            }

            // Adds profile label in the profile panel;
            Label profileLabel = CreateProfileLabel(p_ProfileId, profileName);
            containerProfileControl.Controls.Add(profileLabel);

            return containerProfileControl;
        }

        private Label CreateProfileLabel(string p_ProfileId, string p_ProfileName)
        {
            var profileNameLabel = new SectionLabel();
            // The label ID is the profile ID plus "label", and the name is rendered through a
            // Literal.
            profileNameLabel.ID = p_ProfileId + "label";
            profileNameLabel.Controls.Add(new Literal(p_ProfileName));

            return profileNameLabel;
        }

        private Checkbox CreateProfileCheckbox(string p_ProfileId, SitecoreProfileState p_State)
        {
            var profileCheckbox = new Checkbox();
            // "event:change" is the same value the boosting number inputs use, so toggling the
            // checkbox is reported through that event.
            profileCheckbox.Change = "event:change";
            profileCheckbox.Checked = p_State.Selected;
            // Other code can locate a profile's checkbox from the profile ID plus the public
            // PROFILE_CHECKBOX_ID_SUFFIX.
            profileCheckbox.ID = p_ProfileId + PROFILE_CHECKBOX_ID_SUFFIX;

            return profileCheckbox;
        }

        private Panel CreateProfileContainer()
        {
            var profilePanel = new PageEditorPanel();
            profilePanel.SetPadding("5px 0px 5px 5px");
            // Inline-block at 100% width with border-box sizing keeps the 5px padding inside the
            // full width instead of adding to it.
            profilePanel.Style.Add("display", "inline-block");
            profilePanel.Style.Add("width", "100%");
            profilePanel.Style.Add("vertical-align", "middle");
            profilePanel.Style.Add("box-sizing", "border-box");

            return profilePanel;
        }

        private Image CreateProfileIconControl(string p_ProfileId, string p_Icon)
        {
            // The icon path is resolved to a themed image source. A 16px height, 9px vertical
            // padding and middle alignment line the icon up with the checkbox and label.
            var profileIconControl = new Image(Images.GetThemedImageSource(p_Icon));
            profileIconControl.ID = p_ProfileId + "image";
            profileIconControl.SetHeight("16px");
            profileIconControl.SetMargin("0px 3px");
            profileIconControl.SetPadding("9px 0px");
            profileIconControl.Style.Add("vertical-align", "middle");

            return profileIconControl;
        }
    }
}
