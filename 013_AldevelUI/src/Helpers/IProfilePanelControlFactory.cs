/*
 * Obsolete factory that builds a Sitecore Panel for a profile item; the contravariant T lets a
 * factory accepting SitecoreProfileState serve any derived state type.
 */
using System;
using Aldevel.Framework.Items;
using Aldevel.UI.State;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IProfilePanelControlFactory<in T> where T : SitecoreProfileState
  {
    Panel CreateProfilePanel(string p_ProfileId, IItem p_Profile, T p_State);
  }
}
