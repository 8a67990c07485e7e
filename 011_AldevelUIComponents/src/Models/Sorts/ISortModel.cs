/*
 * Sort model contracts carrying a tooltip, plus a SortDirection enum whose members map by
 * StringMapping to lower-case words.
 */
using Aldevel.Framework.Collections;
using Aldevel.UI.Components.ModelProperties.Sorts;
using Aldevel.UI.Components.Models.Partials;

namespace Aldevel.UI.Components.Models.Sorts
{
  public enum SortDirection
  {
    /// <summary>
    /// The numeric values 0 and 1 are given explicitly, so reordering the members does not change
    /// them.
    /// </summary>
    [StringMapping("ascending")] Ascending = 0,

    [StringMapping("descending")] Descending = 1
  }

  public interface ISortModel : ISortModel<SortProperties>
  {
  }

  public interface ISortModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SortProperties, new()
  {
    #region Properties

    ITooltipModel Tooltip { get; }

    #endregion Properties
  }
}
