/*
 * Contract for a validator that adds its findings to a given error report.
 */
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Components.ModelValidators
{
  public interface IComponentModelValidator
  {
    #region Methods

    void AddToReport(IErrorReport p_ErrorReport);

    #endregion Methods
  }
}
