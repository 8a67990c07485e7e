/*
 * Query filter model contract; its generic form accepts any class implementing
 * IQueryFilterProperties, not only one subclass, and adds filter and tab scope flags, the tab name
 * and visible text.
 */
using Aldevel.UI.Components.ModelProperties.Scopes;

namespace Aldevel.UI.Components.Models.Scopes
{
  public interface IQueryFilterModel : IQueryFilterModel<QueryFilterProperties>
  {
  }

  public interface IQueryFilterModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : class, IQueryFilterProperties, new()
  {
    #region Properties

    bool HasFilter { get; }
    bool HasScopeToTab { get; }
    string ScopeToTab { get; }
    string VisibleText { get; }

    #endregion Properties
  }
}
