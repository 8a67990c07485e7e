using System;
using System.Linq.Expressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Renderers.Helpers
{
  /// <summary>
  /// Generic helper for <see cref="IErrorSummaryRenderer"/> implementations.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ErrorSummaryRendererHelper : IErrorSummaryRendererHelper
  {
    #region IErrorSummaryRendererHelper Inherited Members

    /// <summary>
    /// Returns <c>true</c> when we can render the error summary for the specified <see cref="ErrorReport"/>
    /// </summary>
    /// <param name="p_SitecoreContext">The sitecore context.</param>
    /// <param name="p_ErrorReport">The error report.</param>
    /// <param name="p_ShowErrors">Indicates whether the errors should be shown.</param>
    /// <param name="p_ShowWarnings">Indicates whether the warnings should be shown.</param>
    /// <returns>
    /// <c>true</c> when we can render the error summary for the specified <see cref="ErrorReport"/>; otherwise <c>false</c>
    /// </returns>
    public bool ShouldDisplayErrorSummary(ISitecoreContext p_SitecoreContext, ErrorReport p_ErrorReport, bool p_ShowErrors,bool p_ShowWarnings)
    {
      Precondition.NotNull(p_SitecoreContext, () => () => p_SitecoreContext);
      Precondition.NotNull(p_ErrorReport, () => () => p_ErrorReport);

      // The editing-mode check comes first. Errors and warnings each need both their flag and
      // matching entries in the report. For example, with errors requested but only warnings in
      // the report and warnings not requested, the result is false.
      return p_SitecoreContext.IsEditingInPageEditor() && (ShouldDisplayErrors(p_ErrorReport, p_ShowErrors) || ShouldDisplayWarnings(p_ErrorReport, p_ShowWarnings));
    }

    /// <summary>
    /// True only when errors are requested and the report has some. Callers use this to pick error
    /// styling over warning styling.
    /// </summary>
    public bool ShouldDisplayErrors(ErrorReport p_ErrorReport, bool p_ShowErrors)
    {
      Precondition.NotNull(p_ErrorReport, () => () => p_ErrorReport);

      return (p_ShowErrors && p_ErrorReport.HasErrors);
    }

    public bool ShouldDisplayWarnings(ErrorReport p_ErrorReport, bool p_ShowWarnings)
    {
      Precondition.NotNull(p_ErrorReport, () => () => p_ErrorReport);

      return (p_ShowWarnings && p_ErrorReport.HasWarnings);
    }

    #endregion IErrorSummaryRendererHelper Inherited Members
  }
}
