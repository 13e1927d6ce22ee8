namespace PAC.Animation
{
    /// <summary>
    /// Posted when an object's clip has played out.
    /// </summary>
    public class AnimationCompletedEvent
    {
        public AnimationCompletedEvent(string animationID, string clipName)
        {
            AnimationID = animationID;
            ClipName = clipName;
        }

        public string AnimationID { get; private set; }
        public string ClipName { get; private set; }
    }
}
