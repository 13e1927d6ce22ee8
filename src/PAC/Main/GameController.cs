using System.Collections;
using System.Collections.Generic;
using PAC.EventSystem;
using PAC.Input;
using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// Holds the game's services and drives what must tick (queued events, key polling, the action queue)
    /// from one behaviour that it creates itself and keeps across scene loads.
    /// </summary>
    public class GameController
    {
        private static GameController s_instance;
        private readonly List<object> m_objects = new List<object> { new NewGameCreator(), new MapMouseDragSetter() };
        private readonly CommandHandler m_commandHandler = new CommandHandler();
        private Ticker m_ticker;

        public static GameController Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GameController();
                }
                return s_instance;
            }
        }

        public ICommandHandler CommandHandler
        {
            get { return m_commandHandler; }
        }

        public void SetGuiInterface(object guiInterface)
        {
            EnsureRunning();
        }

        /// <summary>
        /// The registered service of type T, else the first live object of that type in the scene.
        /// </summary>
        public T GetObject<T>()
        {
            foreach (T found in GetObjects<T>())
            {
                return found;
            }
            return default(T);
        }

        public IEnumerable<T> GetObjects<T>()
        {
            List<T> result = new List<T>();
            foreach (object service in m_objects)
            {
                if (service is T)
                {
                    result.Add((T)service);
                }
            }
            foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour is T)
                {
                    result.Add((T)(object)behaviour);
                }
            }
            return result;
        }

        public void EnsureRunning()
        {
            if (m_ticker == null)
            {
                GameObject go = new GameObject("GameController");
                UnityEngine.Object.DontDestroyOnLoad(go);
                m_ticker = go.AddComponent<Ticker>();
            }
        }

        /// <summary>
        /// Runs a coroutine for the framework's plain classes on the controller's behaviour.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EnsureRunning();
            return m_ticker.StartCoroutine(routine);
        }

        private void Tick()
        {
            EventManager.Instance.DeliverQueued();
            KeyConfig.Instance.Poll();
            m_commandHandler.Tick();
        }

        private class Ticker : MonoBehaviour
        {
            private void Update()
            {
                GameController.Instance.Tick();
            }
        }
    }
}
