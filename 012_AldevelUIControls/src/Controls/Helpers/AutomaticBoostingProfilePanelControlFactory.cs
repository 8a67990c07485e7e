/*
 * Builds the Sitecore panel for one automatic-boosting profile. It first gets the shared checkbox,
 * icon and label row from ProfilePanelControlFactory. It then appends three number inputs, for
 * boosting influence, weight range and dominant-key influence, each with a linked, localized
 * label. Each input is shown only while the profile is selected, starts from the profile state or
 * a default, and writes its resulting value back into that same ProfileState object. The order of
 * the three Add calls fixes their order on screen.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.State;
using Aldevel.UI.Core.Strings;
using Aldevel.Framework.Items;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.StringExtensions;
using Sitecore.Web.UI.HtmlControls;
using System.Globalization;
using Panel = Sitecore.Web.UI.HtmlControls.Panel;

namespace Aldevel.UI.Controls.Controls.Helpers
{
  /// <summary>
  /// Decorates the plain profile panel with the automatic-boosting inputs and keeps ProfileState in
  /// step with what those inputs display.
  /// </summary>
  public class AutomaticBoostingProfilePanelControlFactory : IProfilePanelControlFactory<ProfileState>
  {
    /// <summary>
    /// The link target shared by all three input labels, each of which is wrapped in an anchor that
    /// opens in a new window.
    /// </summary>
    private const string AUTOMATIC_BOOSTING_LINK = "https://docs.example/en/2614/using-automatic-boosting";

    /// <summary>
    /// Suffix joined to the profile id to make a per-profile control ID, so several profile panels
    /// on one page get distinct input IDs.
    /// </summary>
    public const string BOOSTING_INFLUENCE_INPUT = "boostingInfluenceInput";

    public const string BOOSTING_WEIGHT_RANGE_INPUT = "boostingWeightRangeInput";

    public const string DOMINANT_KEY_INFLUENCE_INPUT = "dominantKeyInfluenceInput";

    /// <summary>
    /// Source of localized label and tooltip text, looked up with English keys.
    /// </summary>
    private readonly ILocalizedStringFetcher m_Labels;

    /// <summary>
    /// Builds the base row (checkbox, optional icon, name label) that the boosting inputs are
    /// appended to.
    /// </summary>
    private readonly ProfilePanelControlFactory m_ProfilePanelControlFactory;

    public AutomaticBoostingProfilePanelControlFactory(ILocalizedStringFetcher p_Labels)
    {
      Precondition.NotNull(p_Labels, () => p_Labels);

      m_Labels = p_Labels;
      m_ProfilePanelControlFactory = new ProfilePanelControlFactory();
    }

    /// <summary>
    /// The three preconditions reject an empty id and null arguments before any control is built.
    /// </summary>
    public Panel CreateProfilePanel(string p_ProfileId, IItem p_Profile, ProfileState p_State)
    {
      Precondition.NotEmpty(p_ProfileId, () => p_ProfileId);
      Precondition.NotNull(p_Profile, () => p_Profile);
      Precondition.NotNull(p_State, () => p_State);

      var profilePanel = m_ProfilePanelControlFactory.CreateProfilePanel(p_ProfileId, p_Profile, p_State);

      // The extra break only matters when the inputs below are visible; unselected profiles stay
      // on one compact row.
      if (p_State.Selected)
      {
        profilePanel.Controls.Add(new Literal("<br />"));
      }

      // Call order here is the on-screen order of the three input groups.
      AddBoostingInfluenceToContainer(profilePanel, p_ProfileId, p_State);
      AddBoostingWeightRangeToContainer(profilePanel, p_ProfileId, p_State);
      AddDominantKeyInfluenceToContainer(profilePanel, p_ProfileId, p_State);

      return profilePanel;
    }

    private void AddBoostingInfluenceToContainer(Panel p_Container, string p_ProfileName, ProfileState p_State)
    {
      // Selected with no stored value gives 100; unselected gives an empty, hidden input.
      var boostingInfluenceInput = CreateBoostingControlNumber(
        string.Concat(p_ProfileName, BOOSTING_INFLUENCE_INPUT),
        p_State.Selected,
        p_State.BoostingInfluence,
        100.0.ToString(CultureInfo.InvariantCulture));

      // The label text is raw HTML inside a Literal, so the localized text is placed into the
      // anchor unescaped.
      string labelText = string.Format("<a href=\"{0}\" target=\"_blank\">{1}</a>", AUTOMATIC_BOOSTING_LINK, m_Labels["Boosting influence (%): "]);
      var boostingWeightRangeInputLabel = CreateBoostingControlLabel(p_State.Selected, labelText, m_Labels["Boosting influence tooltip."]);

      // Reading the value back stores the default in the state when it was blank, and stores ""
      // when the profile is unselected. For example, selected with no value stores "100".
      p_State.BoostingInfluence = boostingInfluenceInput.Value;
      p_Container.Controls.Add(boostingInfluenceInput);
      p_Container.Controls.Add(boostingWeightRangeInputLabel);

      if (p_State.Selected)
      {
        p_Container.Controls.Add(new Literal("<br />"));
      }
    }

    private void AddBoostingWeightRangeToContainer(Panel p_Container, string p_ProfileName, ProfileState p_State)
    {
      // Default weight range is 1, formatted with the invariant culture so the decimal separator
      // does not depend on the server locale.
      var boostingWeightRangeInput = CreateBoostingControlNumber(
        string.Concat(p_ProfileName, BOOSTING_WEIGHT_RANGE_INPUT),
        p_State.Selected,
        p_State.BoostingWeightRange,
        1.0.ToString(CultureInfo.InvariantCulture));

      string labelText = string.Format("<a href=\"{0}\" target=\"_blank\">{1}</a>", AUTOMATIC_BOOSTING_LINK, m_Labels["Boosting weight range:"]);
      var boostingWeightRangeInputLabel = CreateBoostingControlLabel(p_State.Selected, labelText, m_Labels["Boosting weight range tooltip."]);

      p_State.BoostingWeightRange = boostingWeightRangeInput.Value;
      p_Container.Controls.Add(boostingWeightRangeInput);
      p_Container.Controls.Add(boostingWeightRangeInputLabel);

      if (p_State.Selected)
      {
        p_Container.Controls.Add(new Literal("<br />"));
      }
    }

    private void AddDominantKeyInfluenceToContainer(Panel p_Container, string p_ProfileId, ProfileState p_State)
    {
      // Default dominant-key influence is 50. The ID uses the same id-plus-suffix pattern, e.g.
      // "p1" gives "p1dominantKeyInfluenceInput".
      var dominantKeyInfluenceInput = CreateBoostingControlNumber(
        string.Concat(p_ProfileId, DOMINANT_KEY_INFLUENCE_INPUT),
        p_State.Selected,
        p_State.DominantKeysBoostingInfluence,
        50.0.ToString(CultureInfo.InvariantCulture));

      string labelText = string.Format("<a href=\"{0}\" target=\"_blank\">{1}</a>", AUTOMATIC_BOOSTING_LINK, m_Labels["Dominant keys boosting influence (%):"]);
      // The tooltip key names a threshold while the label key names an influence. Both are looked
      // up as they stand.
      var dominantKeyInfluenceInputLabel = CreateBoostingControlLabel(p_State.Selected, labelText, m_Labels["Dominant keys boosting threshold tooltip."]);

      p_State.DominantKeysBoostingInfluence = dominantKeyInfluenceInput.Value;
      p_Container.Controls.Add(dominantKeyInfluenceInput);
      p_Container.Controls.Add(dominantKeyInfluenceInputLabel);

      if (p_State.Selected)
      {
        p_Container.Controls.Add(new Literal("<br />"));
      }
    }

    /// <summary>
    /// The label is styled with a left margin and a line height that match the inputs, and it is
    /// hidden with its input when the profile is unselected.
    /// </summary>
    private static Label CreateBoostingControlLabel(bool p_IsSelected, string p_LabelText, string p_LabelTooltip)
    {
      Label boostingWeightRangeInputLabel = new Label();
      boostingWeightRangeInputLabel.ToolTip = p_LabelTooltip;
      boostingWeightRangeInputLabel.Controls.Add(new Literal(p_LabelText));
      boostingWeightRangeInputLabel.SetMargin("5px", "left");
      boostingWeightRangeInputLabel.SetLineHeight("35px");
      boostingWeightRangeInputLabel.Visible = p_IsSelected;
      return boostingWeightRangeInputLabel;
    }

    /// <summary>
    /// Creates a number input that raises "event:change" when edited, floats right and takes 65% of
    /// the row width.
    /// </summary>
    private static Number CreateBoostingControlNumber(
      string p_ControlId,
      bool p_IsSelected,
      string p_CurrentProfileValue,
      string p_DefaultValue)
    {
      Number boostingControlNumber = new Number { Change = "event:change" };
      boostingControlNumber.ID = p_ControlId;
      // Value choice: unselected gives "" whatever is stored; selected with a null or empty stored
      // value gives the default; otherwise the stored value is kept.
      boostingControlNumber.SetValue(p_IsSelected ? (string.IsNullOrEmpty(p_CurrentProfileValue) ? p_DefaultValue : p_CurrentProfileValue) : "");
      boostingControlNumber.Visible = p_IsSelected;
      boostingControlNumber.SetFloat("right");
      boostingControlNumber.SetWidth("65%");
      return boostingControlNumber;
    }
  }
}
