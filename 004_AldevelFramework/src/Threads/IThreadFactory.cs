/*
 * Runs an action on a thread, either through StartThreadWithAction or through a returned IThread.
 */
using System;

namespace Aldevel.Framework.Threads
{
  public interface IThreadFactory
  {
    void StartThreadWithAction(Action p_Action);

    IThread CreateThread(Action p_Action);
  }
}
