/*
 * Editable chrome display names plus a dictionary for custom data.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Pipelines
{
  public interface IChromeData
  {
    IDictionary<string, object> Custom { get; }
    string DisplayName { get; set; }
    string ExpandedDisplayName { get; set; }
  }
}
