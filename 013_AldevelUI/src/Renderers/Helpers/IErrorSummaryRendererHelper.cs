/*
 * Decision helper for error summary rendering: each method answers a yes or no question from an
 * ErrorReport and caller flags, and only the summary check also takes an ISitecoreContext.
 */
using System;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Renderers.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IErrorSummaryRendererHelper
  {
    bool ShouldDisplayErrorSummary(ISitecoreContext p_SitecoreContext, ErrorReport p_ErrorReport, bool p_ShowErrors, bool p_ShowWarnings);
    
    bool ShouldDisplayErrors(ErrorReport p_ErrorReport, bool p_ShowErrors);
    
    bool ShouldDisplayWarnings(ErrorReport p_ErrorReport, bool p_ShowWarnings);
  }
}
