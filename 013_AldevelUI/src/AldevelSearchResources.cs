/*
 * Web Forms control that, after the base load, shows an optional "PHPageEditor" placeholder only
 * while the page is being edited in the page editor. It also exposes two experience-editor checks,
 * both handed to one shared AldevelMvcHelper instance.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Aldevel.Framework.Log;
using Aldevel.UI.Extensions;
using Sitecore.Diagnostics;


namespace Aldevel.UI
{
  /// <summary>
  /// Summary description for AldevelSearchResources.
  /// </summary>
  [Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
  public class AldevelSearchResources : AldevelComponent
  {
    protected override void OnLoad( EventArgs p_Args )
    {
      base.OnLoad( p_Args );

      // If the control is missing or is not a PlaceHolder, this step is skipped, so markup without
      // it still loads.
      var phPageEditor = FindControl( "PHPageEditor" ) as PlaceHolder;
      if ( phPageEditor != null )
      {
        phPageEditor.Visible = SitecoreContext.IsEditingInPageEditor();
      }
    }

    protected bool IsInExperienceEditor()
    {
      return m_AldevelMvcHelper.IsInExperienceEditor();
    }

    protected bool IsInSitecore80ExperienceEditor()
    {
      return m_AldevelMvcHelper.IsInSitecore80ExperienceEditor();
    }

    private readonly AldevelMvcHelper m_AldevelMvcHelper = new AldevelMvcHelper();
  }
}
