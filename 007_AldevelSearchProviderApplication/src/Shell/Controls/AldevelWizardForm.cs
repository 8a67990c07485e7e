/*
 * Extends the Sitecore wizard so the current page can veto a page change and hidden pages are
 * skipped. ActivePageChanging compares page indexes to tell Next from Back and lets the current
 * AldevelWizardFormPage act on a forward move. It then walks through Pages in that direction to
 * the first page ShouldDisplayPage accepts, before handing the result to the base class.
 * ActivePageChanged restores the Next caption saved on the first load and disables Back, and on
 * review pages Cancel too, near the end of the wizard. A form page is found by locating the
 * control with the page id and taking its parent.
 */
using System;
using System.Reflection;
using System.Web.UI;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Utils;
using Sitecore.Diagnostics;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Pages;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// Aldevel implementation of Sitecore <see cref="WizardForm"/>.
  /// </summary>
  public class AldevelWizardForm : WizardForm
  {
    #region Fields & Properties

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    protected ISitecoreContext Context { get; private set; }
    /// <summary>
    /// True by default; when set, Back is disabled once the last page is active.
    /// </summary>
    protected bool DisableBackButtonOnLastPage { get; set; }
    /// <summary>
    /// Kept in ServerProperties so the caption captured on the first load survives postbacks. When
    /// nothing was stored it reads as "Next &gt;".
    /// </summary>
    protected string OriginalNextButtonHeader
    {
      get
      {
        return (string)ServerProperties["next-header"] ?? "Next >";
      }
      set
      {
        ServerProperties["next-header"] = value;
      }
    }

    #endregion

    public AldevelWizardForm()
      : this(new SitecoreContextWrapper())
    {
    }

    public AldevelWizardForm(ISitecoreContext p_Context)
    {
      Precondition.NotNull(() => p_Context);

      // The user's access is validated before the context is stored or any default is set.
      SecuredDialogUtilities.ValidateUserAccess(p_Context);
      Context = p_Context;
      DisableBackButtonOnLastPage = true;
    }

    #region Overridden methods

    /// <inheritdoc />
    protected override void OnLoad(EventArgs e)
    {
      // The caption is captured only on the initial load, before any page can rename the button,
      // so later restores return to the markup's caption.
      if (!Context.ClientPage.IsEvent)
      {
        OriginalNextButtonHeader = NextButton.Header;
      }

      base.OnLoad(e);

      // Hook for subclasses, run after the base load on every request.
      Initialize();
    }

    protected virtual void Initialize()
    {
    }

    /// <inheritdoc />
    protected override bool ActivePageChanging(string p_CurrentPageId, ref string p_NextPageId)
    {
      bool pageChangingIsSuccess = true;
      string nextPageId = p_NextPageId;

      // Direction can only be decided when both ids are set. Otherwise the base class receives the
      // request unchanged.
      if (!String.IsNullOrEmpty(p_CurrentPageId) && !String.IsNullOrEmpty(p_NextPageId))
      {
        int pageComparisonResult = ComparePageIndexes(p_CurrentPageId, p_NextPageId);

        if (pageComparisonResult != 0)
        {
          // A positive index difference means a forward move: going from index 1 to 3 gives 2
          // (Next), and from 3 to 1 gives -2 (Back). Only forward moves let the current page
          // object veto the change.
          bool isNextButtonClick = pageComparisonResult > 0;

          AldevelWizardFormPage formPage = GetFormPage(p_CurrentPageId);
          if (formPage != null && isNextButtonClick)
          {
            pageChangingIsSuccess = formPage.ActivePageChangingToNextPage();
          }

          if (pageChangingIsSuccess)
          {
            // When the target page is hidden, the change moves on to the nearest displayable page
            // in the same direction. For example, Next from A to B with B hidden lands on C.
            nextPageId = isNextButtonClick ? GetNextDisplayablePage(nextPageId) : GetPreviousDisplayablePage(nextPageId);
          }
        }
      }

      // The base class is always consulted. The caller's next page id changes only when both this
      // check and the base check succeed.
      pageChangingIsSuccess &= base.ActivePageChanging(p_CurrentPageId, ref nextPageId);

      if (pageChangingIsSuccess)
      {
        p_NextPageId = nextPageId;
      }

      return pageChangingIsSuccess;
    }

    /// <inheritdoc />
    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);
      // The saved caption is restored on every change, so a caption set by a subclass for one page
      // does not stick to later pages.
      NextButton.Header = OriginalNextButtonHeader;

      if (DisableBackButtonOnLastPage && IsLastPage(p_CurrentPageId))
      {
        BackButton.Disabled = true;
      }
      else
      {
        var aldevelWizardFormPage = GetFormPage(p_CurrentPageId);
        // A page flagged IsPenultimateReviewPage disables both Back and Cancel. This branch is
        // also reached on the last page when DisableBackButtonOnLastPage is false.
        if (aldevelWizardFormPage != null && aldevelWizardFormPage.IsPenultimateReviewPage)
        {
          BackButton.Disabled = true;
          CancelButton.Disabled = true;
        }
      }


    }

    /// <summary>
    /// Gets the <see cref="AldevelWizardFormPage"/> corresponding to the specified page Id.
    /// </summary>
    /// <param name="p_PageId">The Id of the page which corresponding form page to get.</param>
    /// <returns>The <see cref="AldevelWizardFormPage"/> corresponding to the specified page Id, <see langword="null"/> otherwise.</returns>
    protected AldevelWizardFormPage GetFormPage(string p_PageId)
    {
      Precondition.NotEmpty(() => p_PageId);

      AldevelWizardFormPage formPage = null;

      if (Context.ClientPage != null)
      {
        // The control carrying the page id is a child of the form page, so the form page is its
        // parent. The result is null when the control is not found or its parent is another type.
        System.Web.UI.Control formPageControl = Context.ClientPage.FindControl(p_PageId);
        if (formPageControl != null)
        {
          formPage = formPageControl.Parent as AldevelWizardFormPage;
        }
      }

      return formPage;
    }

    /// <summary>
    /// Returns a value indicating whether the page with the specified Id is the last page of the wizard.
    /// </summary>
    protected bool IsLastPage(string p_PageId)
    {
      return GetPageIndex(p_PageId) == Pages.Count - 1;
    }
    #endregion

    protected virtual bool ShouldDisplayPage(AldevelWizardFormPage p_AldevelWizardFormPage)
    {
      // A page without an AldevelWizardFormPage is always displayed; any other page decides for
      // itself.
      return p_AldevelWizardFormPage == null || p_AldevelWizardFormPage.ShouldDisplayPage();
    }

    private int ComparePageIndexes(string p_CurrentPageId, string p_NextPageId)
    {
      return GetPageIndex(p_NextPageId) - GetPageIndex(p_CurrentPageId);
    }

    private int GetPageIndex(string p_PageId)
    {
      return Pages.IndexOf(p_PageId);
    }

    private string GetNextDisplayablePage(string p_NextPageId)
    {
      int nextPageIndex = GetPageIndex(p_NextPageId);
      string displayablePageId = null;

      // The scan starts at the requested page itself, so a displayable target is kept as it is.
      for (int pageIndex = nextPageIndex; pageIndex < Pages.Count; pageIndex++)
      {
        AldevelWizardFormPage aldevelWizardFormPage = GetFormPage(Pages[pageIndex]);

        if (ShouldDisplayPage(aldevelWizardFormPage))
        {
          displayablePageId = Pages[pageIndex];
          break;
        }
      }

      // If no page from the target onward is displayable, the last page is used and a warning is
      // logged.
      if (displayablePageId == null)
      {
        displayablePageId = Pages[Pages.Count - 1];
        s_Logger.Warn("All next pages (from {0}) should be hidden. Displaying the last page ({1}) instead.", p_NextPageId, displayablePageId);
      }

      return displayablePageId;
    }

    private string GetPreviousDisplayablePage(string p_PreviousPageId)
    {
      int previousPageIndex = GetPageIndex(p_PreviousPageId);
      string displayablePageId = null;

      // Mirrors the forward scan, starting at the requested page and walking toward index 0.
      for (int pageIndex = previousPageIndex; pageIndex >= 0; pageIndex--)
      {
        AldevelWizardFormPage aldevelWizardFormPage = GetFormPage(Pages[pageIndex]);

        if (ShouldDisplayPage(aldevelWizardFormPage))
        {
          displayablePageId = Pages[pageIndex];
          break;
        }
      }

      if (displayablePageId == null)
      {
        // With nothing displayable at or before the target, the first page is used.
        displayablePageId = Pages[0];
        s_Logger.Warn("All previous pages (from {0}) should be hidden. Displaying the first page ({1}) instead.", p_PreviousPageId, displayablePageId);
      }

      return displayablePageId;
    }
  }
}
