/*
 * Base for wizard pages that can be skipped when their feature is already present. By default,
 * ShouldDisplayPage hides a page only while IsInstalling is true and the feature validator reports
 * the feature installed. With no validator set, the page is always shown.
 */
using Aldevel.SearchProvider.Applications.Features;
using Sitecore.Web.UI.XmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class AldevelWizardFormPage : XmlControl
  {
    protected IInstalledFeatureValidator FeatureValidator
    {
      get;
      set;
    }

    protected virtual bool IsFeatureInstalled
    {
      get
      {
        return FeatureValidator != null && FeatureValidator.IsFeatureInstalled();
      }
    }

    public bool IsInstalling
    {
      get;
      set;
    }

    public string PageCategory
    {
      get;
      set;
    }

    public bool IsPenultimateReviewPage
    {
      get;
      set;
    }

    /// <summary>
    /// By default the page never blocks moving to the next page; subclasses can override this to
    /// validate first.
    /// </summary>
    public virtual bool ActivePageChangingToNextPage()
    {
      return true;
    }

    public virtual bool ShouldDisplayPage()
    {
      return !IsInstalling || !IsFeatureInstalled;
    }
  }
}
