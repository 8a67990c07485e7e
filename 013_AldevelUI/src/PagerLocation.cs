/*
 * Obsolete enum of pager positions, numbered Top 0, Bottom 1, Both 2, None 3.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This enum is no longer used and will be removed in a later release.")]
  public enum PagerLocation
  {
    Top = 0,
    Bottom,
    Both,
    None
  }
}
