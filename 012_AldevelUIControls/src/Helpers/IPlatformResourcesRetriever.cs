using System.Collections.Generic;
using Aldevel.UI.Controls.Controls.BaseControls;

namespace Aldevel.UI.Controls.Helpers
{
  /// <summary>
  /// Provider of platform ressources for Controls code ressources retrieval.
  /// </summary>
  public interface IPlatformResourcesRetriever
  {
    /// <summary>
    /// Gets the hosted search page items for the organization from the platform.
    /// </summary>
    IEnumerable<IListItem> GetHostedSearchPageItems();
  }
}
