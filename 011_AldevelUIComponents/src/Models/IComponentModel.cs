/*
 * Component model lifecycle contract: Initialize with a rendering, react to rendering context
 * setup, and ValidateModel returning an error report, alongside flags for errors, warnings and
 * configuration.
 */
using Aldevel.Framework.Renderings;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Components.Models
{
  public interface IComponentModel
  {
    #region Properties

    bool HasErrors { get; }
    bool HasWarnings { get; }
    bool IsConfigured { get; }

    #endregion Properties

    #region Methods

    void Initialize(IRenderingWithUniqueId p_Rendering);
    void OnRenderingContextInitialization(IRenderingContext p_RenderingContext);
    IErrorReport ValidateModel();

    #endregion Methods
  }
}
