/*
 * Obsolete enum of sort kinds: Relevancy 0, Date 1, Field 2, Distance 3.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This enum is no longer used and will be removed in a later release.")]
  public enum SortType
  { 
    Relevancy,
    Date,
    Field,
    Distance
  }
}
