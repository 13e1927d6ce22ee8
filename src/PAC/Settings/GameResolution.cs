using UnityEngine;

namespace PAC.Settings
{
    public class GameResolution
    {
        /// <summary>
        /// The screen's own size.
        /// </summary>
        public static GameResolution NativeResolution
        {
            get { return new GameResolution { Width = Screen.width, Height = Screen.height }; }
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
