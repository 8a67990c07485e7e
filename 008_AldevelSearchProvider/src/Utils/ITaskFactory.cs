/*
 * Starts an action as a task without returning a handle to it.
 */
using System;

namespace Aldevel.SearchProvider.Utils
{
  public interface ITaskFactory
  {
    void StartTask(Action p_Action);
  }
}
