/*
 * Contract of a post-process that can be switched on, off and refreshed.
 */
namespace PAC.PostProcess
{
    public interface IEffect
    {
        void Update();
        void Activate();
        void Deactivate();
    }
}
