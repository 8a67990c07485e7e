/*
 * Obsolete contract exposing a component's default sort type, direction and field, all as strings.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IBaseSortModel
  {
    string DefaultSortType { get; }
    string DefaultSortDirection { get; }
    string DefaultSortField { get; }
  }
}
