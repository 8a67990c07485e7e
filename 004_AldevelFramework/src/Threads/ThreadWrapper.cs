/*
 * Forwards IsBackground and both Start overloads to the wrapped Thread. In .NET, the overload with
 * an argument is accepted only by threads created with a ParameterizedThreadStart delegate.
 */
using System.Threading;

namespace Aldevel.Framework.Threads
{
    public class ThreadWrapper : IThread
    {
        private readonly Thread m_Thread;

        public ThreadWrapper(Thread p_Thread)
        {
            m_Thread = p_Thread;
        }

        public bool IsBackground
        {
            get { return m_Thread.IsBackground; }
            set { m_Thread.IsBackground = value; }
        }

        public void Start()
        {
            m_Thread.Start();
        }

        public void Start(object p_Arguments)
        {
            m_Thread.Start(p_Arguments);
        }
    }
}
