/*
 * Obsolete enum of two sort directions: Ascending 0 and Descending 1.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This enum is no longer used and will be removed in a later release.")]
  public enum SortDirection
  {
    Ascending,
    Descending
  }
}
