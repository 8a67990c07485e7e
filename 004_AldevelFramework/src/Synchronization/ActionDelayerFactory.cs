/*
 * Builds ActionDelayer instances, either a new one per call or one shared instance per closed
 * generic type T. The shared instance is kept in a static field and created lazily under a
 * double-checked lock.
 */
using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Synchronization
{
    public class ActionDelayerFactory<T> : IActionDelayerFactory<T>
    {
        private static readonly object s_Lock = new object();
        /// <summary>
        /// Because this field is static, one shared delayer exists per T across all factory
        /// instances.
        /// </summary>
        private static IActionDelayer<T> s_Instance;

        public IActionDelayer<T> CreateActionDelayer(Action<T> p_Action, Func<T, T, bool> p_TriggerValidation, TimeSpan p_TriggerTimeout)
        {
            Precondition.NotNull(p_Action, () => p_Action);
            Precondition.NotNull(p_TriggerValidation, () => p_TriggerValidation);

            return new ActionDelayer<T>(p_Action, p_TriggerValidation, p_TriggerTimeout);
        }

        public IActionDelayer<T> CreateOrReuseActionDelayer(Action<T> p_Action, Func<T, T, bool> p_TriggerValidation, TimeSpan p_TriggerTimeout)
        {
            Precondition.NotNull(p_Action, () => p_Action);
            Precondition.NotNull(p_TriggerValidation, () => p_TriggerValidation);

            // Only the arguments of the call that creates the instance are used. Later calls
            // return the existing delayer and ignore their action, validation and timeout.
            if (s_Instance == null)
            {
                SafelySetStaticCreateActionDelayer(() => CreateActionDelayer(p_Action, p_TriggerValidation, p_TriggerTimeout));
            }

            return s_Instance;
        }

        private static void SafelySetStaticCreateActionDelayer(Func<IActionDelayer<T>> p_ActionDelayerFactory)
        {
            lock (s_Lock)
            {
                if (s_Instance == null)
                {
                    s_Instance = p_ActionDelayerFactory();
                }
            }
        }
    }
}
