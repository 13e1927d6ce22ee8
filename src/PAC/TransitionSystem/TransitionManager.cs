/*
 * Holds one shared, lazily created instance that keeps the transition definition container passed
 * to Initialize. The Instance property creates it on first read, and each later Initialize call
 * replaces the stored container.
 */
using PAC.GameData.Serializables;

namespace PAC.TransitionSystem
{
    /// <summary>
    /// Keeps the transition definitions of the data.
    /// </summary>
    public class TransitionManager
    {
        private static TransitionManager s_instance;
        private TransitionDefinitionContainer m_definitions;

        public static TransitionManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new TransitionManager();
                }
                return s_instance;
            }
        }


        public void Initialize(TransitionDefinitionContainer definitions)
        {
            m_definitions = definitions;
        }
    }
}
