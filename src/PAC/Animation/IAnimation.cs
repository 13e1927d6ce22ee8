/*
 * Something played by clip or cue name and stopped as a whole.
 */
namespace PAC.Animation
{
    public interface IAnimation
    {
        void Play(string clipName);
        void Stop();
    }
}
