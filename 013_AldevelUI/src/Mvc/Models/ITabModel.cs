using System;
using System.Collections.Generic;
using Aldevel.UI.Helpers;
using Aldevel.UI.Parameters;

namespace Aldevel.UI.Mvc.Models
{
  /// <summary>
  /// Contract for one search tab, which narrows, boosts and sorts results with its own expressions.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ITabModel : IBaseModel, IBaseSortModel, IExternalContentModel
  {
    string TabId { get; }

    string TabCaption { get; }

    string TabFilterExpression { get; }

    string TabBoostingExpression { get; }

    IImageProperties IconProperties { get; }

    string TabSort { get; }

    /// <summary>
    /// Gets the JavaScript Initialization options.
    /// </summary>
    /// <returns>A serialized JavaScript object containing the options to use when initializing the search interface.</returns>
    string InitializationOptions { get; }

    string GetIconCss();

    /// <summary>
    /// Identifiers of items that are left out of this tab's results.
    /// </summary>
    IEnumerable<string> ExcludedItemIds { get; }
  }
}
