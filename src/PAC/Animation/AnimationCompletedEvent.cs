namespace PAC.Animation
{
    public class AnimationCompletedEvent
    {
        public AnimationCompletedEvent(string animationID, string clipName) { }
    }
}
