using System.Collections.Generic;
using UnityEngine.Events;

namespace RalveDex
{
    /// <summary>
    /// Gestionnaire des évènements sans argument.
    /// </summary>
    public class EventsManager : Singleton<EventsManager>
    {
        /// <summary>
        /// The listeners of each event. A delegate is replaced, never changed, so a listener that starts
        /// or stops listening while an event runs does not break it.
        /// </summary>
        private Dictionary<string, UnityAction> m_Events = new Dictionary<string, UnityAction>();

        /// <summary>
        /// Protected so that only the singleton base creates the instance.
        /// </summary>
        protected EventsManager()
        {
        }

        public static void StartListening(string _EventName, UnityAction _Listener)
        {
            UnityAction _Listeners;
            Instance.m_Events.TryGetValue(_EventName, out _Listeners);
            Instance.m_Events[_EventName] = _Listeners + _Listener;
        }

        public static void StopListening(string _EventName, UnityAction _Listener)
        {
            UnityAction _Listeners;
            if (Instance.m_Events.TryGetValue(_EventName, out _Listeners))
            {
                Instance.m_Events[_EventName] = _Listeners - _Listener;
            }
        }

        public static void TriggerEvent(string _EventName)
        {
            UnityAction _Listeners;
            if (Instance.m_Events.TryGetValue(_EventName, out _Listeners) && _Listeners != null)
            {
                _Listeners();
            }
        }
    }

    /// <summary>
    /// Gestionnaire des évènements à un argument de type U.
    /// </summary>
    public class EventsManager<T, U> : Singleton<T> where T : EventsManager<T, U>
    {
        /// <summary>
        /// As in EventsManager, a delegate is replaced, never changed.
        /// </summary>
        private Dictionary<string, UnityAction<U>> m_Events = new Dictionary<string, UnityAction<U>>();

        public static void StartListening(string _EventName, UnityAction<U> _Listener)
        {
            UnityAction<U> _Listeners;
            Instance.m_Events.TryGetValue(_EventName, out _Listeners);
            Instance.m_Events[_EventName] = _Listeners + _Listener;
        }

        public static void StopListening(string _EventName, UnityAction<U> _Listener)
        {
            UnityAction<U> _Listeners;
            if (Instance.m_Events.TryGetValue(_EventName, out _Listeners))
            {
                Instance.m_Events[_EventName] = _Listeners - _Listener;
            }
        }

        public static void TriggerEvent(string _EventName, U _Value)
        {
            UnityAction<U> _Listeners;
            if (Instance.m_Events.TryGetValue(_EventName, out _Listeners) && _Listeners != null)
            {
                _Listeners(_Value);
            }
        }
    }
}
