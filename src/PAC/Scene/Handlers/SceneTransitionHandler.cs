namespace PAC.Scene.Handlers
{
    public class SceneTransitionHandler
    {
        public virtual void Start() { }
    }
}
