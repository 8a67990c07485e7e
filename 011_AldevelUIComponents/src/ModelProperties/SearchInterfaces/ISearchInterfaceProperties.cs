/*
 * Search interface settings. Nullable flags and numbers carry no value when unset, and Sort,
 * holding the sort criteria properties, is the only member that is neither a string nor a nullable
 * value.
 */
using Aldevel.UI.Components.ModelProperties.Sorts;

namespace Aldevel.UI.Components.ModelProperties.SearchInterfaces
{
  public interface ISearchInterfaceProperties
  {
    #region Properties

    bool? AutoTriggerQuery { get; }
    string CustomCssClasses { get; }
    bool? EnableHistory { get; }
    int? ExcerptLength { get; }
    string InitializationFileName { get; }
    bool? HideUntilFirstQuery { get; }
    int? MaximumAge { get; }
    string Pipeline { get; }
    int? ResultsPerPage { get; }
    SortCriteriaProperties Sort { get; }

    #endregion Properties
  }
}
