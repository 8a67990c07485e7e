/*
 * StartThreadWithAction starts a thread for the action immediately and keeps no reference to it.
 * CreateThread returns an unstarted thread wrapped as IThread, so the caller can set IsBackground
 * and start it later.
 */
using System;
using System.Threading;

namespace Aldevel.Framework.Threads
{
    public class ThreadFactory : IThreadFactory
    {
        public void StartThreadWithAction(Action p_Action)
        {
            var t = new Thread(() =>
                {
                    p_Action();
                });
            t.Start();
        }

        public IThread CreateThread(Action p_Action)
        {
            return new ThreadWrapper(new Thread(p_Action.Invoke));
        }
    }
}
