/*
 * A width and height in pixels; NativeResolution reads the current Screen width and height each
 * time it is read.
 */
using UnityEngine;

namespace PAC.Settings
{
    public class GameResolution
    {
        // The screen's own size.
        public static GameResolution NativeResolution
        {
            get { return new GameResolution { Width = Screen.width, Height = Screen.height }; }
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
