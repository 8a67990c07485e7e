/*
 * Search box settings, with a sub-model holding its search interface properties. Most flags and
 * numbers are nullable, so null means no value was given, while EnableOmnibox is a plain bool that
 * always has one. PartialMatchThreshold and SearchAsYouTypeDelay are strings, not numbers, so any
 * parsing falls to the code that reads them.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;

namespace Aldevel.UI.Components.ModelProperties.SearchBoxes
{
  public interface ISearchBoxProperties
  {
    #region Properties

    SubModelProperties<SearchInterfaceProperties> SearchInterfaceSubModel { get; }

    bool? EnableFieldAddon { get; }
    bool? EnableLowercaseOperators { get; }
    bool EnableOmnibox { get; }
    bool? EnablePartialMatch { get; }
    bool? EnableQueryExtensionAddon { get; }
    bool? EnableQuerySuggestAddon { get; }
    bool? EnableQuerySyntax { get; }
    bool? EnableQuestionMarks { get; }
    bool? EnableSimpleFieldAddon { get; }
    bool? EnableWildcards { get; }
    string InitializationFileName { get; }
    int? PartialMatchKeywords { get; }
    string PartialMatchThreshold { get; }
    int? MaximumAge { get; }
    string Pipeline { get; }
    string Placeholder { get; }
    string SearchAsYouTypeDelay { get; }
    string SearchPageUri { get; }
    string SearchPageItemName { get; }
    string OverrideSearchHub { get; }
    string SearchHub { get; }
    int? Height { get; }
    int? QuerySuggestCharacterThreshold { get; }
    bool? ClearFiltersOnNewQuery { get; }

    #endregion Properties
  }
}
