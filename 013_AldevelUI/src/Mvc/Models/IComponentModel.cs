/*
 * Obsolete validation contract: ValidateModel returns an ErrorReport, alongside flags for errors,
 * warnings, configuration state and whether validation errors throw.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IComponentModel
  {
    bool ThrowExceptionOnValidationError { get;}
    bool HasErrors { get; }
    bool HasWarnings { get; }
    bool IsConfigured { get; }
    ErrorReport ValidateModel();
  }
}
