/*
 * Creation and last-update times and users of an item, with its revision.
 */
using System;

namespace Aldevel.Framework.Items
{
  public interface IItemStatistics
  {
    DateTime Created { get; }
    string CreatedBy { get; }
    string Revision { get; }
    DateTime Updated { get; }
    string UpdatedBy { get; }
  }
}
