/*
 * Routes named GUI messages to handlers stored as plain delegates in one list per name. The three
 * typed overloads for adding and removing all reach the same list, and a handler already present
 * is not added twice. A post filters the list by exact delegate type, so on the same name a
 * no-argument Post reaches only Callback handlers and Post with one string reaches only
 * Callback<string> ones. A single lazily created instance holds every registration.
 */
using System;
using System.Collections.Generic;

namespace PAC.GUI
{
    /// <summary>
    /// Passes GUI messages to the handlers added for them; a post reaches the handlers of its own arity and argument types.
    /// </summary>
    public class GuiManager
    {
        private static GuiManager s_instance;
        /// <summary>
        /// One list may mix delegates of different arities under the same message name.
        /// </summary>
        private readonly Dictionary<string, List<Delegate>> m_handlers = new Dictionary<string, List<Delegate>>();

        public static GuiManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GuiManager();
                }
                return s_instance;
            }
        }

        public void AddHandler(string message, Callback handler)
        {
            Add(message, handler);
        }

        public void AddHandler<T>(string message, Callback<T> handler)
        {
            Add(message, handler);
        }

        public void AddHandler<T, U>(string message, Callback<T, U> handler)
        {
            Add(message, handler);
        }

        public void RemoveHandler(string message, Callback handler)
        {
            Remove(message, handler);
        }

        public void RemoveHandler<T>(string message, Callback<T> handler)
        {
            Remove(message, handler);
        }

        public void RemoveHandler<T, U>(string message, Callback<T, U> handler)
        {
            Remove(message, handler);
        }

        public void Post(string message)
        {
            // Handlers returns a new list, so a handler that adds or removes handlers while
            // running does not disturb this loop; the change applies from the next post.
            foreach (Callback handler in Handlers<Callback>(message))
            {
                handler();
            }
        }

        public void Post<T>(string message, T arg1)
        {
            foreach (Callback<T> handler in Handlers<Callback<T>>(message))
            {
                handler(arg1);
            }
        }

        public void Post<T, U>(string message, T arg1, U arg2)
        {
            foreach (Callback<T, U> handler in Handlers<Callback<T, U>>(message))
            {
                handler(arg1, arg2);
            }
        }

        private void Add(string message, Delegate handler)
        {
            List<Delegate> handlers;
            if (!m_handlers.TryGetValue(message, out handlers))
            {
                handlers = new List<Delegate>();
                m_handlers[message] = handlers;
            }
            // Delegate equality compares method and target, so the same method on the same object
            // added twice is kept once.
            if (!handlers.Contains(handler))
            {
                handlers.Add(handler);
            }
        }

        private void Remove(string message, Delegate handler)
        {
            List<Delegate> handlers;
            if (m_handlers.TryGetValue(message, out handlers))
            {
                // Removing a handler that is absent, or for an unknown message, does nothing.
                handlers.Remove(handler);
            }
        }

        private List<D> Handlers<D>(string message) where D : class
        {
            List<D> result = new List<D>();
            List<Delegate> handlers;
            if (m_handlers.TryGetValue(message, out handlers))
            {
                foreach (Delegate handler in handlers)
                {
                    // The cast needs the exact delegate type: Callback<T> is not variant, so a
                    // Callback<object> handler is skipped by Post<string>, and T comes from the
                    // argument's static type at the call.
                    D typed = handler as D;
                    if (typed != null)
                    {
                        result.Add(typed);
                    }
                }
            }
            return result;
        }
    }
}
