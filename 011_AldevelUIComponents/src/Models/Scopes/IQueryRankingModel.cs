/*
 * Query ranking model contract; its generic form accepts any class implementing
 * IQueryRankingProperties, not only one subclass, and adds ranking and tab scope flags, the tab
 * name and visible text.
 */
using Aldevel.UI.Components.ModelProperties.Scopes;

namespace Aldevel.UI.Components.Models.Scopes
{
  public interface IQueryRankingModel : IQueryRankingModel<QueryRankingProperties>
  {
  }

  public interface IQueryRankingModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : class, IQueryRankingProperties, new()
  {
    #region Properties

    bool HasRanking { get; }
    bool HasScopeToTab { get; }
    string ScopeToTab { get; }
    string VisibleText { get; }

    #endregion Properties
  }
}
