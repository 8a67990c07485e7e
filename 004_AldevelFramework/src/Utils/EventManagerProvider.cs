/*
 * Exposes a process-wide IEventManager source: one provider, built at type initialization from
 * ObjectFactory.Current and an EventManagerTypeHandler, serves every GetInstance call through the
 * base class's CreateInstance.
 */
using Aldevel.Framework.Events;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.Utils
{
    public class EventManagerProvider : BaseInstanceProvider<IEventManager>
    {
        private static readonly EventManagerProvider s_Current = new EventManagerProvider(Aldevel.Framework.ObjectFactory.ObjectFactory.Current, new EventManagerTypeHandler());

        /// <summary>
        /// Protected, so only the shared instance or subclasses create providers.
        /// </summary>
        protected EventManagerProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IEventManager> p_TypeHandler) : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        public static IEventManager GetInstance()
        {
            return s_Current.CreateInstance();
        }
    }
}
