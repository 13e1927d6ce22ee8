using System;
using System.Collections.Generic;
using PAC.GUI;
using PAC.Main;

namespace PAC.EventSystem
{
    /// <summary>
    /// Delivers events to the handlers subscribed to their type: Post queues the event for the next tick of the
    /// game controller, PostImmediately delivers it at once.
    /// </summary>
    public class EventManager
    {
        private static EventManager s_instance;
        private readonly Dictionary<Type, List<Delegate>> m_handlers = new Dictionary<Type, List<Delegate>>();
        private List<object> m_queue = new List<object>();

        public static EventManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new EventManager();
                }
                return s_instance;
            }
        }

        public void Subscribe<T>(Callback<T> handler)
        {
            List<Delegate> handlers;
            if (!m_handlers.TryGetValue(typeof(T), out handlers))
            {
                handlers = new List<Delegate>();
                m_handlers[typeof(T)] = handlers;
            }
            if (!handlers.Contains(handler))
            {
                handlers.Add(handler);
            }
        }

        public void Unsubscribe<T>(Callback<T> handler)
        {
            List<Delegate> handlers;
            if (m_handlers.TryGetValue(typeof(T), out handlers))
            {
                handlers.Remove(handler);
            }
        }

        public void Post(object theEvent)
        {
            m_queue.Add(theEvent);
            GameController.Instance.EnsureRunning();
        }

        public void PostImmediately(object theEvent)
        {
            List<Delegate> handlers;
            if (!m_handlers.TryGetValue(theEvent.GetType(), out handlers))
            {
                return;
            }
            foreach (Delegate handler in handlers.ToArray())
            {
                if (handlers.Contains(handler))
                {
                    handler.DynamicInvoke(theEvent);
                }
            }
        }

        /// <summary>
        /// Delivers the events posted before this tick; events posted while delivering wait for the next one.
        /// </summary>
        public void DeliverQueued()
        {
            List<object> queued = m_queue;
            m_queue = new List<object>();
            foreach (object theEvent in queued)
            {
                PostImmediately(theEvent);
            }
        }
    }
}
