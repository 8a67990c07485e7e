/*
 * Builds the Sitecore panel for one profile with automatic boosting settings. It first gets the
 * base panel (checkbox, optional icon, profile name) from a ProfilePanelControlFactory, then
 * appends three numeric inputs with linked labels: boosting influence, boosting weight range and
 * dominant keys influence. Each input is seeded from the ProfileState or from a default, and its
 * value is then written back into the state, so building the panel also updates the state. When
 * the profile is not selected, the inputs and labels are still added but hidden.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Web.UI;
using Aldevel.Framework.Items;
using Aldevel.UI.Controls;
using Aldevel.UI.State;
using Sitecore.Web.UI.HtmlControls;
using Number = Sitecore.Shell.Applications.ContentEditor.Number;

namespace Aldevel.UI.Helpers
{
    /// <summary>
    /// Creates control of boosting profile panel.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AutomaticBoostingProfilePanelControlFactory : IProfilePanelControlFactory<ProfileState>
    {
        /// <summary>
        /// ID suffix of the checkbox to check to select automatic boosting.
        /// </summary>
        public const string BOOSTING_INFLUENCE_INPUT = "boostingInfluenceInput";

        /// <summary>
        /// ID suffix of the boosting weight range input control. 
        /// </summary>
        public const string BOOSTING_WEIGHT_RANGE_INPUT = "boostingWeightRangeInput";

        /// <summary>
        /// ID suffix of the dominant key influence input control. 
        /// </summary>
        public const string DOMINANT_KEY_INFLUENCE_INPUT = "dominantKeyInfluenceInput";

        /// <summary>
        /// Link to external documentation page.
        /// </summary>
        private const string AUTOMATIC_BOOSTING_LINK = "https://docs.example/automatic-boosting";

        /// <summary>
        /// Resolves label captions and tooltips, keyed by their English text.
        /// </summary>
        private readonly ILocalizedStringFetcher m_Labels;

        /// <summary>
        /// Builds the shared checkbox, icon and name part of the panel; it is created here rather
        /// than passed in.
        /// </summary>
        private readonly ProfilePanelControlFactory m_ProfilePanelControlFactory;

        /// <summary>
        /// Builds a new instance of the <see cref="AutomaticBoostingProfilePanelControlFactory"/> class.
        /// </summary>
        /// <param name="p_Labels">
        /// The fetcher of localized strings.
        /// </param>
        public AutomaticBoostingProfilePanelControlFactory(ILocalizedStringFetcher p_Labels)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_Labels, () => p_Labels);

            m_Labels = p_Labels;
            m_ProfilePanelControlFactory = new ProfilePanelControlFactory();
        }

        /// <summary>
        /// Requires a non-empty profile ID and a non-null profile and state. It builds the base
        /// panel, then appends the three boosting rows in a fixed order: influence, weight range,
        /// dominant keys.
        /// </summary>
        public Panel CreateProfilePanel(string p_ProfileId, IItem p_Profile, ProfileState p_State)
        {
            Aldevel.Framework.CNL.Precondition.NotEmpty(p_ProfileId, () => p_ProfileId);
            Aldevel.Framework.CNL.Precondition.NotNull(p_Profile, () => p_Profile);
            Aldevel.Framework.CNL.Precondition.NotNull(p_State, () => p_State);

            // Every later control is appended to this base panel, so the boosting inputs render
            // after the profile name.
            Panel container = m_ProfilePanelControlFactory.CreateProfilePanel(p_ProfileId, p_Profile, p_State);

            // The break drops the inputs below the profile row only when they will be visible, so
            // unselected profiles get no extra spacing.
            if (p_State.Selected)
            {
                container.Controls.Add(new Literal("<br />"));
            }

            // Add boosting influence
            AddBoostingInfluenceToContainer(container, p_ProfileId, p_State);

            // Add weight range boosting
            AddBoostingWeightRangeToContainer(container, p_ProfileId, p_State);

            // Add dominant key threshold
            AddDominantKeyInfluenceToContainer(container, p_ProfileId, p_State);

            return container;
        }

        private void AddBoostingInfluenceToContainer(Panel p_Container, string p_ProfileName, ProfileState p_State)
        {
            // Seeds the influence input with the stored value, or "100" when the profile is
            // selected and nothing is stored. The ID is the profile ID (received here as
            // p_ProfileName) plus the public suffix, which keeps IDs distinct across profiles.
            var boostingControlNumber = CreateBoostingControlNumber(p_ProfileName + BOOSTING_INFLUENCE_INPUT, p_State.Selected, p_State.BoostingInfluence, 100.ToString(CultureInfo.InvariantCulture));
            // The caption is wrapped in an anchor that opens the documentation page in a new tab.
            // CreateBoostingControlLabel renders this HTML through a Literal.
            string labelInnerText = "<a href=\"" + AUTOMATIC_BOOSTING_LINK + "\" target=\"_blank\">" + m_Labels["Boosting influence (%): "] + "</a>";
            var boostingControlLabel = CreateBoostingControlLabel(p_State.Selected, labelInnerText, m_Labels["Boosting influence tooltip."]);

            // Reads the control's Value back into the state right after seeding it, so the state
            // takes whatever value the control now holds.
            p_State.BoostingInfluence = boostingControlNumber.Value;

            // The number is added before its label; because it floats right, the label still
            // appears to its left.
            p_Container.Controls.Add(boostingControlNumber);
            p_Container.Controls.Add(boostingControlLabel);

            // The trailing break separates this row from the next one, and is added only for a
            // selected profile.
            if (p_State.Selected)
            {
                p_Container.Controls.Add(new Literal("<br />"));
            }
        }

        private void AddBoostingWeightRangeToContainer(Panel p_Container, string p_ProfileName, ProfileState p_State)
        {
            // Same pattern as the influence row, with a default of "1" when the profile is
            // selected and no weight range is stored.
            var boostingControlNumber = CreateBoostingControlNumber(p_ProfileName + BOOSTING_WEIGHT_RANGE_INPUT, p_State.Selected, p_State.BoostingWeightRange, 1.ToString(CultureInfo.InvariantCulture));
            string labelInnerText = "<a href=\"" + AUTOMATIC_BOOSTING_LINK + "\" target=\"_blank\">" + m_Labels["Boosting weight range:"] + "</a>";
            var boostingControlLabel = CreateBoostingControlLabel(p_State.Selected, labelInnerText, m_Labels["Boosting weight range tooltip."]);

            p_State.BoostingWeightRange = boostingControlNumber.Value;

            p_Container.Controls.Add(boostingControlNumber);
            p_Container.Controls.Add(boostingControlLabel);

            if (p_State.Selected)
            {
                p_Container.Controls.Add(new Literal("<br />"));
            }
        }

        private void AddDominantKeyInfluenceToContainer(Panel p_Container, string p_ProfileId, ProfileState p_State)
        {
            // The dominant keys influence defaults to "50". This helper names its parameter
            // p_ProfileId, but all three row helpers receive the same profile ID.
            var dominantKeyInfluenceControlNumber = CreateBoostingControlNumber(p_ProfileId + DOMINANT_KEY_INFLUENCE_INPUT, p_State.Selected, p_State.DominantKeysBoostingInfluence, 50.ToString(CultureInfo.InvariantCulture));
            string labelInnerText = "<a href=\"" + AUTOMATIC_BOOSTING_LINK + "\" target=\"_blank\">" + m_Labels["Dominant keys boosting influence (%):"] + "</a>";
            var dominantKeyInfluenceControlLabel = CreateBoostingControlLabel(p_State.Selected, labelInnerText, m_Labels["Dominant keys boosting threshold tooltip."]);

            p_State.DominantKeysBoostingInfluence = dominantKeyInfluenceControlNumber.Value;

            p_Container.Controls.Add(dominantKeyInfluenceControlNumber);
            p_Container.Controls.Add(dominantKeyInfluenceControlLabel);

            if (p_State.Selected)
            {
                p_Container.Controls.Add(new Literal("<br />"));
            }
        }

        /// <summary>
        /// Value rules: a selected profile with a stored value shows that value; a selected profile
        /// with a null or empty value shows p_DefaultValue; an unselected profile shows an empty
        /// string. For example, selected with "" and default "100" gives "100", and unselected with
        /// "30" gives "".
        /// </summary>
        private Number CreateBoostingControlNumber(string p_ControlId, bool p_IsSelected, string p_CurrentProfileValue, string p_DefaultValue)
        {
            Number boostingControlNumber = new Number();

            // Uses the same "event:change" value as the profile checkbox, so editing a number is
            // reported the same way as toggling the profile.
            boostingControlNumber.Change = "event:change";
            boostingControlNumber.ID = p_ControlId;
            boostingControlNumber.SetValue(p_IsSelected ? (string.IsNullOrEmpty(p_CurrentProfileValue) ? p_DefaultValue : p_CurrentProfileValue) : string.Empty);
            // A hidden input is still added to the panel, so its ID stays in the control tree.
            boostingControlNumber.Visible = p_IsSelected;
            // Floating right at 65% width leaves room for the label on the same row.
            boostingControlNumber.SetFloat("right");
            boostingControlNumber.SetWidth("65%");

            return boostingControlNumber;
        }

        /// <summary>
        /// Builds a label that holds the given HTML through a Literal and shows the tooltip on
        /// hover.
        /// </summary>
        private Label CreateBoostingControlLabel(bool p_IsSelected, string p_LabelText, string p_LabelTooltip)
        {
            Label boostingControlLabel = new Label();

            boostingControlLabel.ToolTip = p_LabelTooltip;
            boostingControlLabel.Controls.Add(new Literal(p_LabelText));
            boostingControlLabel.SetMargin("5px", "left");
            boostingControlLabel.SetLineHeight("35px");
            // Visibility follows the selection, matching the paired number input.
            boostingControlLabel.Visible = p_IsSelected;

            return boostingControlLabel;
        }
    }
}
