/*
 * Extracts the framework item carried by an event's EventArgs.
 */
using System;

namespace Aldevel.Framework.Items
{
  public interface IEvent
  {
    IItem GetItem( EventArgs p_Args );
  }
}
