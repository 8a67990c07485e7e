/*
 * External content model contract, fixed to ExternalContentProperties in the non-generic form; the
 * generic form adds flags for external content and tab scope, and the tab scope name.
 */
using Aldevel.UI.Components.ModelProperties.Scopes;

namespace Aldevel.UI.Components.Models.Scopes
{
  public interface IExternalContentModel : IExternalContentModel<ExternalContentProperties>
  {
  }

  public interface IExternalContentModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ExternalContentProperties, new()
  {
    #region Properties

    bool HasExternalContent { get; }
    bool HasScopeToTab { get; }
    string ScopeToTab { get; }

    #endregion Properties
  }
}
