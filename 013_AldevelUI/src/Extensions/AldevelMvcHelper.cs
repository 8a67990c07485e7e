/*
 * Exposes Sitecore editor-state checks and error-report rendering as an MVC helper. The
 * parameterless constructor builds default implementations of the context wrapper, field helper,
 * label fetcher and features resolver, and the other constructor accepts them directly. Each
 * rendering method gives an ErrorReport to a new renderer and returns that renderer's HTML. The
 * one-argument overloads show both errors and warnings. The editor checks combine the context's
 * editing and preview state with a capability reported by the features resolver.
 */
using System;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Aldevel.UI.Renderers;

namespace Aldevel.UI.Extensions
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelMvcHelper
  {
    #region Fields

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ILocalizedStringFetcher m_Labels;
    private readonly ISitecoreFeaturesResolver m_SitecoreFeaturesResolver;

    #endregion

    #region Constructors and Destructors
    public AldevelMvcHelper()
      : this(new SitecoreContextWrapper(), new FieldHelper(), LocalizedStringFetcherFactory.GetDefault(), new SitecoreFeaturesResolver())
    {
    }

    public AldevelMvcHelper(ISitecoreContext p_SitecoreContext, IFieldHelper p_FieldHelper, ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);

      m_SitecoreContext = p_SitecoreContext;
      m_Labels = p_LocalizedStringFetcher;
      m_SitecoreFeaturesResolver = p_SitecoreFeaturesResolver;
    }

    #endregion

    #region Methods

    public HtmlString RenderErrorSummary(ErrorReport p_Report)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      return this.RenderErrorSummary(p_Report, true, true);
    }

    public HtmlString RenderErrorSummary(ErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      // The summary renderer also receives the context and the localized labels. The tooltip
      // renderer gets only the report and the two flags.
      return new ErrorSummaryRenderer(this.m_SitecoreContext, this.m_Labels, p_Report, p_ShowErrors, p_ShowWarnings).Render();
    }

    public HtmlString RenderErrorSummaryTooltip(ErrorReport p_Report)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      return this.RenderErrorSummaryTooltip(p_Report, true, true);
    }

    public HtmlString RenderErrorSummaryTooltip(ErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings)
    {
      Precondition.NotNull(p_Report, () => p_Report);

      return new ErrorSummaryTooltipRenderer(p_Report, p_ShowErrors, p_ShowWarnings).Render();
    }

    public bool IsEditingInPageEditor()
    {
      return this.m_SitecoreContext.IsEditingInPageEditor();
    }

    public bool IsInExperienceEditor()
    {
      // This is true when the page editor is editing or previewing and the resolver reports
      // experience editor support. For example, previewing without that support gives false.
      return (this.m_SitecoreContext.IsEditingInPageEditor() || m_SitecoreContext.IsPreviewingInPageEditor()) && this.m_SitecoreFeaturesResolver.SupportExperienceEditor();
    }

    public bool IsInSitecore80ExperienceEditor()
    {
      // This uses the same editing-or-preview test as IsInExperienceEditor but is gated on a
      // different resolver capability, so the two checks can disagree for the same context.
      return (this.m_SitecoreContext.IsEditingInPageEditor() || m_SitecoreContext.IsPreviewingInPageEditor()) && this.m_SitecoreFeaturesResolver.SupportExperienceEditorWithPrototypeJsConflict();
    }

    #endregion
  }
}
