using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// Knows the loaded scene.
    /// </summary>
    public partial class SceneManager
    {
        private static SceneManager s_instance;

        public static SceneManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SceneManager();
                }
                return s_instance;
            }
        }

        public SceneInfo CurrentScene
        {
            get { return new SceneInfo(Application.loadedLevelName); }
        }
    }
}
