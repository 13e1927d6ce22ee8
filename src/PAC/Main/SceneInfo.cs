/*
 * Holds a scene's name, which is fixed when the object is constructed.
 */
namespace PAC.Main
{
    public class SceneInfo
    {
        public SceneInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
