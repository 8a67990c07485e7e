/*
 * Builds the basic row for one profile: a checkbox bound to the selected flag, an icon when the
 * profile has one, and a section label with the profile name, inside a full-width inline-block
 * panel. Control IDs are the profile id plus fixed suffixes, so each profile's controls stay
 * distinct on the page. AutomaticBoostingProfilePanelControlFactory reuses this row and appends
 * its inputs after it.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.UI.Controls.Controls.BaseControls;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.State;
using System.Web.UI;
using System.Linq.Expressions;
using Panel = Sitecore.Web.UI.HtmlControls.Panel;

namespace Aldevel.UI.Controls.Controls.Helpers
{
  public class ProfilePanelControlFactory : IProfilePanelControlFactory<SitecoreProfileState>
  {
    /// <summary>
    /// The checkbox ID is the profile id plus this suffix; for example, "p1" gives
    /// "p1scProfileCheckbox".
    /// </summary>
    public const string PROFILE_CHECKBOX_ID_SUFFIX = "scProfileCheckbox";

    /// <summary>
    /// The children are added in a fixed order: checkbox, then optional icon, then name label.
    /// </summary>
    public Panel CreateProfilePanel(string p_ProfileId, IItem p_Profile, SitecoreProfileState p_State)
    {
      Precondition.NotEmpty(p_ProfileId, () => p_ProfileId);
      Precondition.NotNull(p_Profile, () => p_Profile);
      Precondition.NotNull(p_State, () => p_State);

      string name = p_Profile.Name;
      var profileContainer = CreateProfileContainer();
      var profileCheckbox = CreateProfileCheckbox(p_ProfileId, p_State);
      profileContainer.Controls.Add(profileCheckbox);

      // Profiles with a null or empty icon get no image control at all.
      if (!string.IsNullOrEmpty(p_Profile.Appearance.Icon))
      {
        // The icon ID adds the profile name to the id, so it ends up as id, then name, then
        // "image".
        var profileIcon = CreateProfileIconControl(p_ProfileId + name, p_Profile.Appearance.Icon);
        profileContainer.Controls.Add(profileIcon);
      }

      var profileLabel = CreateProfileLabel(p_ProfileId, name);
      profileContainer.Controls.Add(profileLabel);

      return profileContainer;
    }

    private Sitecore.Web.UI.HtmlControls.Checkbox CreateProfileCheckbox(string p_ProfileId, SitecoreProfileState p_State)
    {
      // The checkbox starts checked from the state's Selected flag, and edits raise
      // "event:change".
      Sitecore.Web.UI.HtmlControls.Checkbox profileCheckbox = new Sitecore.Web.UI.HtmlControls.Checkbox
      {
        Change = "event:change",
        Checked = p_State.Selected,
        ID = p_ProfileId + PROFILE_CHECKBOX_ID_SUFFIX
      };
      return profileCheckbox;
    }

    private Panel CreateProfileContainer()
    {
      // With width 100% and border-box sizing, the 5px padding stays inside the width instead of
      // adding to it.
      PageEditorPanel profileContainer = new PageEditorPanel();
      profileContainer.SetPadding("5px 0px 5px 5px");
      profileContainer.Style.Add("display", "inline-block");
      profileContainer.Style.Add("width", "100%");
      profileContainer.Style.Add("vertical-align", "middle");
      profileContainer.Style.Add("box-sizing", "border-box");
      return profileContainer;
    }

    private Sitecore.Web.UI.HtmlControls.Image CreateProfileIconControl(string p_ProfileId, string p_Icon)
    {
      // The icon path is resolved through Sitecore's themed image source before the image is
      // built.
      Sitecore.Web.UI.HtmlControls.Image profileIconControl = new Sitecore.Web.UI.HtmlControls.Image(Sitecore.Resources.Images.GetThemedImageSource(p_Icon)) {
        ID = p_ProfileId + "image"
      };
      profileIconControl.SetHeight("16px");
      profileIconControl.SetMargin("0px 3px");
      profileIconControl.SetPadding("9px 0px");
      profileIconControl.Style.Add("vertical-align", "middle");
      return profileIconControl;
    }

    private Sitecore.Web.UI.HtmlControls.Label CreateProfileLabel(string p_ProfileId, string p_ProfileName)
    {
      SectionLabel profileLabel = new SectionLabel
      {
        ID = p_ProfileId + "label"
      };
      profileLabel.Controls.Add(new Sitecore.Web.UI.HtmlControls.Literal(p_ProfileName));
      return profileLabel;
    }
  }
}
