/*
 * Automatic boosting model contract, fixed to AutomaticBoostingProperties in the non-generic form;
 * the generic form adds a tab scope name and a flag for whether one is set.
 */
using Aldevel.UI.Components.ModelProperties.Scopes;

namespace Aldevel.UI.Components.Models.Scopes
{
  public interface IAutomaticBoostingModel : IAutomaticBoostingModel<AutomaticBoostingProperties>
  {
  }

  public interface IAutomaticBoostingModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : AutomaticBoostingProperties, new()
  {
    #region Properties

    bool HasScopeToTab { get; }
    string ScopeToTab { get; }

    #endregion Properties
  }
}
