namespace PAC.Animation
{
    /// <summary>
    /// Posted when an object's clip has played out.
    /// </summary>
    public class AnimationCompletedEvent
    {
        public AnimationCompletedEvent(string animationID, string clipName)
        {
        }
    }
}
