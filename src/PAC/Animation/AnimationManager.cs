namespace PAC.Animation
{
    public class AnimationManager
    {
        private static AnimationManager s_instance;
        public static AnimationManager Instance { get { if (s_instance == null) { s_instance = new AnimationManager(); } return s_instance; } }
        public IAnimation GetAnimation(string animationID) { return default; }
    }
}
