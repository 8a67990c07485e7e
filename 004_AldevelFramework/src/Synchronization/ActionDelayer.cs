/*
 * Coalesces a stream of entities so that only the latest pending one reaches the action, either
 * when the tick timer fires or early when the trigger rule flushes it. Delay swaps the new entity
 * in for the pending one, and the timer callback takes out whatever is pending. All access to the
 * pending entity and the armed flag goes through m_Lock. An entity equal to default(T) counts as
 * "nothing pending".
 */
using System;
using System.Reflection;
using System.Threading;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Synchronization
{
    public class ActionDelayer<T> : IActionDelayer<T>
    {
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly object m_Lock = new object();
        private readonly ITickTimer m_Timer;
        private readonly Action<T> m_Action;
        /// <summary>
        /// Called as (pending, new): true runs the pending entity at once, false drops it in favour
        /// of the new one.
        /// </summary>
        private readonly Func<T, T, bool> m_TriggerValidation;
        private readonly TimeSpan m_TriggerTimeout;

        private T m_CurrentEntity;
        /// <summary>
        /// True while a TriggerAfter call is outstanding for the current pending entity.
        /// </summary>
        private bool m_TriggerTimeoutInitialized;

        public ActionDelayer(Action<T> p_Action, Func<T, T, bool> p_TriggerValidation, TimeSpan p_TriggerTimeout) :
            this(p_Action, p_TriggerValidation, p_TriggerTimeout, new TickTimerFactory())
        {
        }

        internal ActionDelayer(Action<T> p_Action, Func<T, T, bool> p_TriggerValidation, TimeSpan p_TriggerTimeout, ITickTimerFactory p_TickTimerFactory)
        {
            Precondition.NotNull(p_Action, () => p_Action);
            Precondition.NotNull(p_TriggerValidation, () => p_TriggerValidation);
            Precondition.NotNull(p_TickTimerFactory, () => p_TickTimerFactory);

            m_Action = p_Action;
            m_TriggerValidation = p_TriggerValidation;
            m_TriggerTimeout = p_TriggerTimeout;

            m_Timer = p_TickTimerFactory.CreateTickTimer(TimerCallback);
        }

        public void Delay(T p_Entity)
        {
            Precondition.NotNull(p_Entity, () => p_Entity);

            var previous = GetAndResetCurrentEntity();

            // A pending entity rejected by the rule is discarded here without running.
            if (!Equals(previous, default(T))
                && m_TriggerValidation(previous, p_Entity))
            {
                ProcessEntity(previous);
            }

            lock (m_Lock)
            {
                // This write happens under the lock.
                m_CurrentEntity = p_Entity;

                // GetAndResetCurrentEntity has just cleared the flag, so this normally holds and
                // TriggerAfter is called again on each Delay.
                if (!m_TriggerTimeoutInitialized)
                {
                    ResetTimer();
                }
            }
        }

        private void ResetTimer()
        {
            m_Timer.TriggerAfter(m_TriggerTimeout);
            m_TriggerTimeoutInitialized = true;
        }

        private void StopTimer()
        {
            m_Timer.Stop();
            m_TriggerTimeoutInitialized = false;
        }

        private void TimerCallback(object p_State)
        {
            try
            {
                ProcessEntity(GetAndResetCurrentEntity());
            }
            catch (Exception error)
            {
                // Only the timer path logs; an action exception from Delay's immediate flush
                // reaches the caller.
                m_Logger.Error("An error has occurred while executing the delayed action.", error);
            }
        }

        private void ProcessEntity(T p_Entity)
        {
            // For an int T, 0 equals default and is never passed to the action.
            if (!Equals(p_Entity, default(T)))
            {
                m_Action(p_Entity);
            }

            // The timer is stopped even when nothing ran, unless a newer entity is already
            // pending, so the next Delay arms it again.
            lock (m_Lock)
            {
                if (Equals(m_CurrentEntity, default(T)))
                {
                    StopTimer();
                }
            }
        }

        private T GetAndResetCurrentEntity()
        {
            T entity;
            lock (m_Lock)
            {
                entity = m_CurrentEntity;
                m_CurrentEntity = default(T);
                // Clearing the flag here lets the next Delay arm the timer.
                m_TriggerTimeoutInitialized = false;
            }
            return entity;
        }
    }
}
