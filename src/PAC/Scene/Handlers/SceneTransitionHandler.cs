namespace PAC.Scene.Handlers
{
    public class SceneTransitionHandler
    {
        public void Start() { }
    }
}
